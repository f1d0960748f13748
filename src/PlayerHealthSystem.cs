using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD card of one shark (UIPrefabs/Player1). Each setter fills its bar with current / max; for the
/// shark tagged "Player" the top bars copy the card's four bars.
/// </summary>
public class PlayerHealthSystem : MonoBehaviour
{
    public GameObject StatsOf;
    public Image HealthBar;
    public Image SpeedBar;
    public Image HungerBar;
    public Image ThirstBar;

    private PlayerSelectionSystem TopStats;

    public void setHealth(float Current, float Max)
    {
        HealthBar.fillAmount = Current / Max;
        SetTopStats();
    }

    public void setSpeed(float Current, float Max)
    {
        SpeedBar.fillAmount = Current / Max;
        SetTopStats();
    }

    public void setHunger(float Current, float Max)
    {
        HungerBar.fillAmount = Current / Max;
        SetTopStats();
    }

    public void setThirst(float Current, float Max)
    {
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
            // The card's own bars hold each current / max (full until their first value arrives).
            TopStats.SetTopStats(SpeedBar.fillAmount, 1, HealthBar.fillAmount, 1, HungerBar.fillAmount, 1, ThirstBar.fillAmount, 1);
        }
    }
}
