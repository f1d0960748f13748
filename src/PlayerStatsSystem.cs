/*
 * Tracks a unit's speed stamina, hunger and thirst and mirrors them to a HUD panel through
 * PlayerHealthSystem. Awake creates the panel for cubs and non-enemy units, and for non-enemy
 * adults it loads maximums from vitality and starts both drain timers. Each physics step drains
 * thirst and hunger, checks thresholds that make the top-bar icons flash, and resends the current
 * values. When hunger reaches zero the unit dies, and then either the revive screen appears or
 * leadership passes to another unit. Low stamina speeds thirst drain, and low thirst speeds hunger
 * drain.
 */
using UnityEngine;

public class PlayerStatsSystem : MonoBehaviour
{
    public float CurrentSpeedStamina, MaxSpeedStamina;
    public float CurrentHunger, MaxHunger;
    public float CurrentThirst, MaxThirst;
    public bool isActivePlayer = false;
    public bool isCub = false;
    public PlayerHealthSystem PlayerStatsHandler;
    private PlayerSelectionSystem PlayerSelectionSystemObj;
    private GameObject playerHud;
    /// <summary>
    /// Amount taken off per timer tick; the TimeRecord methods double it under their low-stat
    /// condition.
    /// </summary>
    private float ThirstDescreaseby = 0.01f;
    private float HungerDescreaseby = 0.01f;
    /// <summary>
    /// Each timer keeps its start time, its delay from a per-level table, and the time elapsed
    /// since the start.
    /// </summary>
    private float ThirstStartTime, Thirstdelay, ThirstcurrentTime;
    private float HungerStartTime, Hungerdelay, HungercurrentTime;

    public void Awake()
    {
        // A cub returns early, so it gets a HUD panel but no saved stats, no timers and no
        // PlayerSelectionSystemObj. FixedUpdate also skips cubs.
        if (isCub == true)
        {
            InstanciatePlayerHud();
            return;
        }
        else
        {
            if (GetComponent<Controller>().IsEnemy == false)
            {
                InstanciatePlayerHud();
                if (isCub == false)
                {
                    getSavedValues();
                    Start_Thirst();
                    Start_Hunger();
                }
            }
        }
        // CheckDeath needs this reference to the top stats bar to flash its icons.
        PlayerSelectionSystemObj = GameObject.Find("TopStats").GetComponent<PlayerSelectionSystem>();
    }
    /// <summary>
    /// Draining comes before the death check, and the values are resent last, so the HUD shows the
    /// state after this step's drain.
    /// </summary>
    private void FixedUpdate()
    {
        if (isCub == false)
        {
            Update_descreaseThirst();
            Update_descreaseHunger();
            if (GetComponent<Controller>().IsDeath == false)
            {
                CheckDeath();
            }

            setCurrentStatusForStats(CurrentSpeedStamina, CurrentHunger, CurrentThirst);
        }
    }

    private void CheckDeath()
    {
        // At 0.5 or below, the icon's parent Animator is enabled so it flashes. Above that, the
        // Animator is stopped and alpha is reset to 1 so the icon does not keep whatever alpha the
        // animation left. This applies only to the "Player" unit, whose stats the top bar shows.
        if (CurrentHunger <= 0.5f)
        {
            if (gameObject.tag == "Player")
            {
                PlayerSelectionSystemObj.Hunger.transform.parent.GetComponent<Animator>().enabled = true;
            }
        }
        else
        {
            if (gameObject.tag == "Player")
            {
                PlayerSelectionSystemObj.Hunger.transform.parent.GetComponent<Animator>().enabled = false;
                PlayerSelectionSystemObj.Hunger.transform.parent.GetComponent<CanvasGroup>().alpha = 1;
            }
        }

        if (CurrentThirst <= 0.5f)
        {
            if (gameObject.tag == "Player")
            {
                PlayerSelectionSystemObj.Thirst.transform.parent.GetComponent<Animator>().enabled = true;
            }
        }
        else
        {
            if (gameObject.tag == "Player")
            {
                PlayerSelectionSystemObj.Thirst.transform.parent.GetComponent<Animator>().enabled = false;
                PlayerSelectionSystemObj.Thirst.transform.parent.GetComponent<CanvasGroup>().alpha = 1;
            }
        }
        if (CurrentSpeedStamina <= 0.5f)
        {
            if (gameObject.tag == "Player")
            {
                PlayerSelectionSystemObj.Speed.transform.parent.GetComponent<Animator>().enabled = true;
            }
        }
        else
        {
            if (gameObject.tag == "Player")
            {
                PlayerSelectionSystemObj.Speed.transform.parent.GetComponent<Animator>().enabled = false;
                PlayerSelectionSystemObj.Speed.transform.parent.GetComponent<CanvasGroup>().alpha = 1;
            }
        }
        // Hunger can end slightly below zero because DescreaseInHunger subtracts while hunger is
        // positive, e.g. 0.005 - 0.01 = -0.005. Setting IsDeath stops further CheckDeath calls
        // from FixedUpdate.
        if (CurrentHunger <= 0)
        {
            Controller controller = GetComponent<Controller>();
            controller.IsDeath = true;
            controller.PlayAnimation("Death");
            PlayerStatsHandler.setHealth(0, controller.Health);
            GetComponent<RotatePlayerUpDown>().enabled = false;
            // A dead partner stops navigating and thinking, and loses its tag so the partner count
            // below no longer includes it.
            if (gameObject.tag == "PlayerPartner")
            {
                GetComponent<NavMeshAgent>().enabled = false;
                GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
                gameObject.tag = "Untagged";
            }
            Debug.Log("Hunger is Zero");

            // With no partners left, the revive screen is shown. Otherwise a dead leader gives up
            // the "Player" tag and setOtherLeader is called.
            if (GameObject.FindGameObjectsWithTag("PlayerPartner").Length < 1)
            {
                Instantiate(Resources.Load("UI/Revive"));
            }
            else if (gameObject.tag == "Player")
            {
                gameObject.tag = "Untagged";
                controller.setOtherLeader();
            }
        }
    }
    #region setStatus

    /// <summary>
    /// Each maximum is PlayerStart_Vitality + vitality - 4. When FirstTimeGameRun is false, all
    /// three stats start full. Otherwise hunger and thirst start at two thirds, e.g. a max of 9
    /// gives 6.
    /// </summary>
    public void getSavedValues()
    {
        MaxSpeedStamina = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);
        MaxHunger = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);
        MaxThirst = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);
        if (UserPrefs.FirstTimeGameRun == false)
        {
            setCurrentStatusForStats(MaxSpeedStamina, MaxHunger, MaxThirst);
        }
        else
        {
            setCurrentStatusForStats(MaxSpeedStamina, (MaxHunger * 2) / 3, (MaxThirst * 2) / 3);
        }
    }
    /// <summary>
    /// PlayerStatsHandler must already be set by InstanciatePlayerHud, since every call forwards
    /// each value and its max to it.
    /// </summary>
    public void setCurrentStatusForStats(float Speed_Value, float Hunger_Value, float Thirst_Value)
    {
        CurrentSpeedStamina = Speed_Value;
        CurrentHunger = Hunger_Value;
        CurrentThirst = Thirst_Value;

        PlayerStatsHandler.setSpeed(CurrentSpeedStamina, MaxSpeedStamina);
        PlayerStatsHandler.setHunger(CurrentHunger, MaxHunger);
        PlayerStatsHandler.setThirst(CurrentThirst, MaxThirst);
    }

    public float getCurrentStamina()
    {
        return CurrentSpeedStamina;
    }
    public float getCurrentThirst()
    {
        return CurrentThirst;
    }
    public float getCurrentHunger()
    {
        return CurrentHunger;
    }
    #endregion
    #region DescreseIncreaseValues
    /// <summary>
    /// Only positive values are subtracted, and only while stamina is above zero, so stamina can
    /// undershoot. For example, 0.3 - 0.5 = -0.2, and the next call clamps it to 0.
    /// </summary>
    public void DescreaseInSpeedStamina(float Value)
    {
        if (CurrentSpeedStamina > 0)
        {
            if (Value > 0)
            {
                CurrentSpeedStamina -= Value;
            }
        }
        else if (CurrentSpeedStamina <= 0)
        {
            CurrentSpeedStamina = 0;
        }
    }

    /// <summary>
    /// Adds only while below max, then clamps; a value already above max is also pulled down to
    /// max.
    /// </summary>
    public void IncreaseInSpeedStamina(float Value)
    {
        if (CurrentSpeedStamina < MaxSpeedStamina)
        {
            CurrentSpeedStamina += Value;
        }
        if (CurrentSpeedStamina >= MaxSpeedStamina)
        {
            CurrentSpeedStamina = MaxSpeedStamina;
        }
    }

    /// <summary>
    /// Not clamped at zero. CheckDeath treats any value at or below zero as death, and a timer
    /// return of 0 changes nothing.
    /// </summary>
    public void DescreaseInHunger(float Value)
    {

        if (CurrentHunger > 0)
        {
            CurrentHunger -= Value;
        }
    }
    /// <summary>
    /// Clamps to MaxHunger only when the addition started below max.
    /// </summary>
    public void IncreaseInHunger(float Value)
    {
        if (CurrentHunger < MaxHunger)
        {
            CurrentHunger += Value;
            if (CurrentHunger >= MaxHunger)
            {
                CurrentHunger = MaxHunger;
            }
        }
    }

    public void DescreaseInThirst(float Value)
    {
        if (CurrentThirst > 0)
        {
            CurrentThirst -= Value;
        }
    }
    public void IncreaseInThirst(float Value)
    {
        if (CurrentThirst < MaxThirst)
        {
            CurrentThirst += Value;
            if (CurrentThirst >= MaxThirst)
            {
                CurrentThirst = MaxThirst;
            }
        }
    }
    #endregion

    #region Thirst Descrese
    /// <summary>
    /// Reads this level's delay and restarts the timer. It must run before the drain updates rely
    /// on the delay.
    /// </summary>
    public void Start_Thirst()
    {
        Thirstdelay = Constants.ThirstDescreaseLevel[UserPrefs.CurrentLevel];
        ThirstStartTime = Time.time;
    }
    public void Update_descreaseThirst()
    {
        ThirstcurrentTime = Time.time - ThirstStartTime;
        DescreaseInThirst(ThirstTimeRecord());
    }
    /// <summary>
    /// Returns a drain amount once elapsed time passes the delay, and restarts the timer. With a
    /// delay of 5 s, at 5.02 s elapsed it returns 0.01, or 0.02 if stamina is under half its max.
    /// Between ticks it returns 0.
    /// </summary>
    public float ThirstTimeRecord()
    {
        if (ThirstcurrentTime > Thirstdelay)
        {
            ThirstcurrentTime = 0;
            ThirstStartTime = Time.time;
            if (getCurrentStamina() < MaxSpeedStamina / 2)
            {
                return ThirstDescreaseby * 2;
            }
            return ThirstDescreaseby;
        }
        return 0;
    }

    #endregion
    #region Hunger Descrse
    public void Start_Hunger()
    {
        Hungerdelay = Constants.HungerDescreaseLevel[UserPrefs.CurrentLevel];
        HungerStartTime = Time.time;
    }
    public void Update_descreaseHunger()
    {
        HungercurrentTime = Time.time - HungerStartTime;
        DescreaseInHunger(HungerTimeRecord());
    }
    /// <summary>
    /// Same timing as ThirstTimeRecord, but the amount doubles when thirst is under half of
    /// MaxThirst.
    /// </summary>
    public float HungerTimeRecord()
    {
        if (HungercurrentTime > Hungerdelay)
        {
            HungercurrentTime = 0;
            HungerStartTime = Time.time;
            if (getCurrentThirst() < MaxThirst / 2)
            {
                return HungerDescreaseby * 2;
            }
            return HungerDescreaseby;
        }
        return 0;
    }
    #endregion
    /// <summary>
    /// For the leader, moves its HUD panel and that panel's parent to the first position among
    /// their siblings. This happens only when the panel's parent has more than one child.
    /// </summary>
    public void setActivePlayerAtTop()
    {
        if (gameObject.tag == "Player")
        {
            if (playerHud.transform.parent.childCount > 1)
            {
                playerHud.transform.parent.SetSiblingIndex(0);
                playerHud.transform.SetSiblingIndex(0);
            }
        }
    }
    /// <summary>
    /// Creates "UIPrefabs/Player1" or "UIPrefabs/Cub" under the "PlayerStatsArea" child of the
    /// InGameHud. Scale is reset after SetParent because reparenting while keeping world position
    /// rescales the object. Only adult units link PlayerStatsHandler and point StatsOf back at this
    /// unit.
    /// </summary>
    private void InstanciatePlayerHud()
    {
        if (GameObject.FindWithTag("InGameHud").transform.FindChild("PlayerStatsArea"))
        {
            playerHud = new GameObject();
            if (isCub == false)
            {
                playerHud = (GameObject)Instantiate(Resources.Load("UIPrefabs/Player1"));
            }
            if (isCub == true)
            {
                playerHud = (GameObject)Instantiate(Resources.Load("UIPrefabs/Cub"));
            }

            playerHud.transform.SetParent(GameObject.FindWithTag("InGameHud").transform.FindChild("PlayerStatsArea").transform);
            playerHud.transform.localScale = new Vector3(1f, 1f, 1f);
            if (isCub == false)
            {
                PlayerStatsHandler = playerHud.GetComponent<PlayerHealthSystem>();
                PlayerStatsHandler.StatsOf = gameObject;
            }
        }
    }


}
