/*
 * Holds the four fill images of the top stats bar and sets them from the values the active player
 * passes in. Start writes the 1-based level into the child Text of the "Level" object.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerSelectionSystem : MonoBehaviour
{
    public Image Speed;
    public Image Health;
    public Image Hunger;
    public Image Thirst;

    public GameObject ActivePlayerGameObject;

    void Start()
    {
        setActivePlayer();
        GameObject.Find("Level").GetComponentInChildren<Text>().text = "Lvl : " + (UserPrefs.CurrentLevel + 1).ToString();
    }
    /// <summary>
    /// Updates only while the "Player"-tagged object has isActivePlayer set. Each fill is current
    /// over max, so 3 of 10 fills 0.3 of the bar.
    /// </summary>
    public void SetTopStats(float CurrentSpeed, float MaxSpeed, float CurrentHealth, float MaxHealth, float CurrentHunger, float MaxHunger, float CurrentThirst, float MaxThirst)
    {
        if (GameObject.FindWithTag("Player"))
        {
            if (GameObject.FindWithTag("Player").GetComponent<PlayerStatsSystem>().isActivePlayer)
            {
                Speed.fillAmount = CurrentSpeed / MaxSpeed;
                Health.fillAmount = CurrentHealth / MaxHealth;
                Hunger.fillAmount = CurrentHunger / MaxHunger;
                Thirst.fillAmount = CurrentThirst / MaxThirst;
            }
        }

    }
    public void setActivePlayer()
    {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");
    }
}
