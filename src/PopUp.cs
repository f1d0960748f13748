using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Popup windows (tag PopUp): UI/Buy sells special attack charges for gems, UI/Quest Complete shows
/// the XP prize, UI/Revive offers a rewarded video that revives the fallen leader, and
/// UI/ShortOfCoins and UI/Purchase Successfully only close.
/// </summary>
public class PopUp : MonoBehaviour
{
    // XP prize of a completed quest, shown in ValueText.
    public int Value;
    public Text ValueText;
    // What the Buy popup sells; set by ControllerUi.
    public bool BuyPowerAttack;
    public bool BuyElectricAttack;

    void Start()
    {
        if (ValueText)
        {
            ValueText.text = "+" + Value + " XP";
        }
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Spends gems like ColorPicker.Apply. Without enough gems ShortOfCoins opens instead.
    /// </summary>
    public void Buy()
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        int cost = 0;
        if (BuyPowerAttack)
        {
            cost += Constants.PowerAttack_Cost;
        }
        if (BuyElectricAttack)
        {
            cost += Constants.ElectricAttack_Cost;
        }

        if (UserPrefs.Gems >= cost)
        {
            UserPrefs.Gems -= cost;
            if (BuyPowerAttack)
            {
                UserPrefs.PowerAttack += Constants.PowerAttack_Charges;
            }
            if (BuyElectricAttack)
            {
                UserPrefs.ElectricAttack += Constants.ElectricAttack_Charges;
            }
            UserPrefs.Save();
            Instantiate(Resources.Load("UI/Purchase Successfully"));
            SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
        }
        else
        {
            Instantiate(Resources.Load("UI/ShortOfCoins"));
        }
        Close();
    }

    /// <summary>
    /// Revive popup: plays a rewarded video; once it is watched to the end the fallen leader
    /// revives and the popup closes.
    /// </summary>
    public void WatchVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            foreach (Controller unit in FindObjectsOfType<Controller>())
            {
                if (unit.isActive && unit.IsDeath)
                {
                    unit.AliveAfterWatchVideo();
                }
            }
            Close();
        }
    }
}
