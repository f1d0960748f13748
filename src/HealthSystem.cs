using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enemy health bar (child 0 of UIPrefabs/EnemyHealthBar): the bar and the health packs left.
/// </summary>
public class HealthSystem : MonoBehaviour
{
    public Image HealthBar;
    public Text PacksText;

    public void SetReferanceHealth(float MaxHealth, float CurrentHealth, int MaxPacks, int Packs)
    {
        HealthBar.fillAmount = CurrentHealth / MaxHealth;
        PacksText.text = Packs + "/" + MaxPacks;
    }
}
