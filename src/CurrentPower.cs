/*
 * Every frame, after all Update calls, copies the saved power-attack and electric-attack counts
 * onto their buttons when the matching flag is set. A count above zero shows its number over the
 * button's "BG" image, and a count of zero hides the image and clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentPower : MonoBehaviour {
	public bool PowerAttack;
	public Button PowerAttackButton;
	public bool ElectricAttack;
	public Button ElectricAttackButton;
	void LateUpdate () {
		// A negative count skips the whole block, so the button keeps whatever it last showed.
		if (PowerAttack&&UserPrefs.PowerAttack>=0) {
			if (UserPrefs.PowerAttack>0) {
				PowerAttackButton.gameObject.transform.FindChild("BG").GetComponent<Image>().enabled = true;
				PowerAttackButton.GetComponentInChildren<Text>().text = UserPrefs.PowerAttack.ToString();
			}
			else
			{
				PowerAttackButton.gameObject.transform.FindChild("BG").GetComponent<Image>().enabled = false;
				PowerAttackButton.GetComponentInChildren<Text>().text = string.Empty;
			}

		}

		if (ElectricAttack&&UserPrefs.ElectricAttack>=0) {
			if (UserPrefs.ElectricAttack>0) {
				ElectricAttackButton.gameObject.transform.FindChild("BG").GetComponent<Image>().enabled = true;
				ElectricAttackButton.GetComponentInChildren<Text>().text = UserPrefs.ElectricAttack.ToString();
			}
			else{
				ElectricAttackButton.gameObject.transform.FindChild("BG").GetComponent<Image>().enabled = false;
				ElectricAttackButton.GetComponentInChildren<Text>().text = string.Empty;
			}

		}
	}
}
