/*
 * Shows the player's stats and spends gems on agility, dexterity and vitality upgrades. setEvolve
 * copies the saved values from UserPrefs into the Current fields, fills the labels and pushes each
 * value to its VolumeSetting bar. Each Increase method checks the gem cost, then deducts it,
 * raises the stat, saves UserPrefs and refreshes the text. The cost tables and stat formulas use
 * the saved value minus 4 as an index or offset.
 */
using UnityEngine;

using UnityEngine.UI;
public class Evolve : MonoBehaviour
{
    public string EvolveString;
    public string EvolveValueString;
    public Text EvolveText;
    public Text EvolveValue;
    public VolumeSetting AgilityVolume;
    public VolumeSetting DexterityVolume;
    public VolumeSetting VitalityVolume;

    public int CurrentAgility = 0;
    public int CurrentDexterity = 0;
    public int CurrentVitality = 0;
    // Use this for initialization
    void Start()
    {
        CurrentAgility = 0;
        CurrentDexterity = 0;
        CurrentVitality = 0;
        setEvolve();
    }
    public void setEvolve()
    {
        Update_EvolveData();

        CurrentAgility = UserPrefs.Agility;
        CurrentDexterity = UserPrefs.dexterity;
        CurrentVitality = UserPrefs.vitality;
        SetAgility();
        SetDexterity();
        SetVitality();
    }
    private void Update_EvolveData()
    {
        EvolveString = "Gems : \t\nLevel : \t\nXp : \t\nHealth : \t\nAttack : \t\nSpeed : \t\nEnergy : \t";
        // The values line up with the labels in EvolveString, and the level is shown 1-based. For
        // example, at CurrentLevel 2 with dexterity 5, attack is PlayerMakeDamage * (3 + 1).
        // Energy is the level's StaminaDescreaseLevel entry times 100, truncated to int, plus
        // vitality minus 4.
        EvolveValueString = UserPrefs.Gems + "\n" + (UserPrefs.CurrentLevel + 1) + "\n" + UserPrefs.CurrentLevelXP + "\n" + Constants.IncresePlayerHealthBy[UserPrefs.CurrentLevel] + "\n" + (Constants.PlayerMakeDamage * ((UserPrefs.CurrentLevel + 1) + (UserPrefs.dexterity-4))) + "\n" + (Constants.PlayerRunSpeed * ((UserPrefs.CurrentLevel + 1) + (UserPrefs.Agility-4))) + "\n" + ((int)(Constants.StaminaDescreaseLevel[UserPrefs.CurrentLevel] * 100) + (UserPrefs.vitality-4));
        EvolveText.text = EvolveString;
        EvolveValue.text = EvolveValueString;
    }
    private void SetAgility()
    {
        // Only values up to 19 reach the bar; at 20 or more the bar keeps its previous state.
        if (CurrentAgility <= 19)
        {
            AgilityVolume.isAgility = true;
            AgilityVolume.CurrentVolume = CurrentAgility;
            AgilityVolume.SetStartVolume();
            AgilityVolume.ShowUpgradPoint();
        }
    }
    public void IncreaseAgility()
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
        // Purchases are allowed only at 18 or below, so the last one lifts the stat to 19, which
        // SetAgility still displays. The cost index is the saved value minus 4, so Agility 6 reads
        // Agility_Cost[2]. The sound plays even when nothing is bought.
        if (CurrentAgility <= 18)
        {
            if (UserPrefs.Gems >= Constants.Agility_Cost[UserPrefs.Agility-4])
            {
                // Gems and the new stat are both changed before the single Save, so they are
                // persisted together. The text is refreshed last so it shows the new values.
                UserPrefs.Gems -= Constants.Agility_Cost[UserPrefs.Agility-4];
                CurrentAgility++;
                UserPrefs.Agility = CurrentAgility;
                SetAgility();
                UserPrefs.Save();
                Update_EvolveData();
            }
            else
            {
                // When gems are short, only the "UI/ShortOfCoins" prefab appears, and no stat or
                // gem value changes.
                Instantiate(Resources.Load("UI/ShortOfCoins"));
            }
        }
    }
    private void SetDexterity()
    {
        if (CurrentDexterity <= 19)
        {
            DexterityVolume.isDexterity = true;
            DexterityVolume.CurrentVolume = CurrentDexterity;
            DexterityVolume.SetStartVolume();
            DexterityVolume.ShowUpgradPoint();
        }
    }
    /// <summary>
    /// Same steps as IncreaseAgility, using Dexterity_Cost and the attack line of the stats text.
    /// </summary>
    public void IncreaseDexterity()
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
        if (CurrentDexterity <= 18)
        {
            if (UserPrefs.Gems >= Constants.Dexterity_Cost[UserPrefs.dexterity-4])
            {
                UserPrefs.Gems -= Constants.Dexterity_Cost[UserPrefs.dexterity-4];
                CurrentDexterity++;
                UserPrefs.dexterity = CurrentDexterity;
                SetDexterity();
                UserPrefs.Save();
                Update_EvolveData();
            }
            else
            {
                Instantiate(Resources.Load("UI/ShortOfCoins"));
            }
        }
    }
    private void SetVitality()
    {
        if (CurrentVitality <= 19)
        {
            VitalityVolume.isVitality = true;
            VitalityVolume.CurrentVolume = CurrentVitality;
            VitalityVolume.SetStartVolume();
            VitalityVolume.ShowUpgradPoint();
        }
    }
    /// <summary>
    /// Same steps as IncreaseAgility, using Vitality_Cost. PlayerStatsSystem.getSavedValues derives
    /// max stamina, hunger and thirst from this value.
    /// </summary>
    public void IncreaseVitality()
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
        if (CurrentVitality <= 18)
        {
            if (UserPrefs.Gems >= Constants.Vitality_Cost[UserPrefs.vitality-4])
            {
                UserPrefs.Gems -= Constants.Vitality_Cost[UserPrefs.vitality-4];
                CurrentVitality++;
                UserPrefs.vitality = CurrentVitality;
                SetVitality();
                UserPrefs.Save();
                Update_EvolveData();
            }
            else
            {
                Instantiate(Resources.Load("UI/ShortOfCoins"));
            }
        }
    }
}
