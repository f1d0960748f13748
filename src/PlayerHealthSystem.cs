using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD card of one shark (UIPrefabs/Player1). Each setter fills its bar with current / max; for the
/// shark tagged "Player" the top bars get the last values of all four pairs.
/// </summary>
public class PlayerHealthSystem : MonoBehaviour
{
    public GameObject StatsOf;
    public Image HealthBar;
    public Image SpeedBar;
    public Image HungerBar;
    public Image ThirstBar;

    // Bars count as full until their first value arrives.
    private float CurrentHealth = 1, MaxHealth = 1;
    private float CurrentSpeed = 1, MaxSpeed = 1;
    private float CurrentHunger = 1, MaxHunger = 1;
    private float CurrentThirst = 1, MaxThirst = 1;
    private PlayerSelectionSystem TopStats;

    public void setHealth(float Current, float Max)
    {
        CurrentHealth = Current;
        MaxHealth = Max;
        HealthBar.fillAmount = Current / Max;
        SetTopStats();
    }

    public void setSpeed(float Current, float Max)
    {
        CurrentSpeed = Current;
        MaxSpeed = Max;
        SpeedBar.fillAmount = Current / Max;
        SetTopStats();
    }

    public void setHunger(float Current, float Max)
    {
        CurrentHunger = Current;
        MaxHunger = Max;
        HungerBar.fillAmount = Current / Max;
        SetTopStats();
    }

    public void setThirst(float Current, float Max)
    {
        CurrentThirst = Current;
        MaxThirst = Max;
        ThirstBar.fillAmount = Current / Max;
        SetTopStats();
    }

    private void SetTopStats()
    {
        if (StatsOf.tag == "Player")
        {
            if (TopStats == null)
            {
                TopStats = GameObject.Find("TopStats").GetComponent<PlayerSelectionSystem>();
            }
            TopStats.SetTopStats(CurrentSpeed, MaxSpeed, CurrentHealth, MaxHealth, CurrentHunger, MaxHunger, CurrentThirst, MaxThirst);
        }
    }
}
