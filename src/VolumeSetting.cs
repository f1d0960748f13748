using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stat bar on the Evolve screen. The stat runs from 4 (empty bar) to 19 (full bar); the text
/// shows the gem cost of the next point, or MAX at the top.
/// </summary>
public class VolumeSetting : MonoBehaviour
{
    public bool isAgility;
    public bool isDexterity;
    public bool isVitality;
    public int CurrentVolume;
    public Image VolumeBar;
    public Text UpgradePointText;

    public void SetStartVolume()
    {
        VolumeBar.fillAmount = (CurrentVolume - 4) / 15f;
    }

    public void ShowUpgradPoint()
    {
        int[] cost = Constants.Agility_Cost;
        if (isDexterity)
        {
            cost = Constants.Dexterity_Cost;
        }
        if (isVitality)
        {
            cost = Constants.Vitality_Cost;
        }

        if (CurrentVolume - 4 < cost.Length)
        {
            UpgradePointText.text = cost[CurrentVolume - 4].ToString();
        }
        else
        {
            UpgradePointText.text = "MAX";
        }
    }
}
