using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds XP and raises the level at each threshold in Constants.LevelXp. XP above the threshold
/// carries over to the next level; the top level keeps collecting XP.
/// </summary>
public class LevelManager : MonoBehaviour
{
    // Den panel; DenScript writes the den's name and owner into its Text.
    public GameObject DenStats;

    public void IncreaseInXp(int Value)
    {
        UserPrefs.CurrentLevelXP += Value;

        while (UserPrefs.CurrentLevel < Constants.LevelXp.Length - 1 && UserPrefs.CurrentLevelXP >= Constants.LevelXp[UserPrefs.CurrentLevel])
        {
            UserPrefs.CurrentLevelXP -= Constants.LevelXp[UserPrefs.CurrentLevel];
            UserPrefs.CurrentLevel++;
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("LevelUp");
            // Same text as PlayerSelectionSystem: levels are stored zero-based.
            GameObject.Find("Level").GetComponentInChildren<Text>().text = "Lvl : " + (UserPrefs.CurrentLevel + 1).ToString();
        }

        UserPrefs.Save();
    }
}
