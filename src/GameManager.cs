using UnityEngine;

/// <summary>
/// Game-wide steps: the state, the special attack buttons, the set-up that follows loading the
/// save, and the time travel of the sleep.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum GameState { GamePlay }

    public GameState CurrentGameState;

    public void SetGameState(GameState state)
    {
        CurrentGameState = state;
    }

    /// <summary>
    /// A special attack button shows while charges are left; at 0 its lock button (which opens the
    /// Buy popup) shows instead.
    /// </summary>
    public void SpecialAttackButtons()
    {
        if (UserPrefs.PowerAttack > 0)
        {
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("PowerAttack");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("PowerAttackLock");
        }
        else
        {
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("PowerAttack");
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("PowerAttackLock");
        }

        if (UserPrefs.ElectricAttack > 0)
        {
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("ElectricAttack");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("ElectricAttackLock");
        }
        else
        {
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("ElectricAttack");
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("ElectricAttackLock");
        }
    }

    /// <summary>
    /// Runs after the save is loaded and the quests are set: dens read or seed their records, the
    /// saved mute state goes to every audio source, then the first game counts as set up.
    /// </summary>
    public void LoadDataAfterUserPrefLoad()
    {
        foreach (DenScript den in FindObjectsOfType<DenScript>())
        {
            den.Call_At_Start();
        }

        SingletonForScripts<SoundManager>.Instance.GetAllOtherSoundEffect();

        UserPrefs.FirstTimeGameRun = true;
        UserPrefs.Save();
    }

    /// <summary>
    /// Moves the weather clock on to six in the morning of the next day.
    /// </summary>
    public void Start_TimeTravel()
    {
        UniStormMobileWeatherSystem_C uniStormSystem = GameObject.Find("UniStormSystemEditor").GetComponent<UniStormMobileWeatherSystem_C>();
        uniStormSystem.dayCounter = uniStormSystem.dayCounter + 1;
        uniStormSystem.hourCounter = 6;
        uniStormSystem.minuteCounter = 0;
    }
}
