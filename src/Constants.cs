using UnityEngine;

/// <summary>
/// Fixed game values. Level tables hold one entry per level (index = UserPrefs.CurrentLevel), cost
/// tables one entry per stat point from 4 to 18 (index = stat - 4).
/// </summary>
public static class Constants
{
    // XP rewards
    public const int XpKillAnimal = 50;
    public const int XpSleep = 30;
    public const int XpMarkArea = 20;

    // XP needed to leave each level; the last level is the top one.
    public static int[] LevelXp = { 100, 200, 350, 500, 700, 900, 1200, 1500, 1900, 2400 };

    // Enemy regeneration waits IncreaseEnemyHealthBy / 10 seconds per step.
    public const float IncreaseEnemyHealthBy = 2f;

    // Names for recruited partners and for the first leader.
    public static string[] Lion_Names = { "Finn", "Razor", "Storm", "Coral", "Tide", "Drift", "Shadow", "Pike", "Marina", "Gale" };
    public static string[] Main_Lion_Names = { "Fang", "Titan", "Blade" };

    // Player base values
    public const int PlayerMakeDamage = 10;
    public const int PlayerRunSpeed = 10;
    public const int PlayerStart_Vitality = 10;

    // Seconds between stamina, thirst and hunger steps, per level.
    public static float[] StaminaDescreaseLevel = { 0.5f, 0.55f, 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f };
    public static float[] ThirstDescreaseLevel = { 3f, 3.5f, 4f, 4.5f, 5f, 5.5f, 6f, 6.5f, 7f, 7.5f };
    public static float[] HungerDescreaseLevel = { 4f, 4.5f, 5f, 5.5f, 6f, 6.5f, 7f, 7.5f, 8f, 8.5f };
    public static int[] IncresePlayerHealthBy = { 10, 12, 14, 16, 18, 20, 22, 24, 26, 28 };

    // Gem cost of the next stat point, for stats 4 to 18.
    public static int[] Agility_Cost = { 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 5, 5, 6 };
    public static int[] Dexterity_Cost = { 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 5, 5, 6 };
    public static int[] Vitality_Cost = { 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 5, 5, 6 };

    // Special attacks sold in the Buy popup: gem cost and charges per purchase.
    public const int PowerAttack_Cost = 3;
    public const int ElectricAttack_Cost = 3;
    public const int PowerAttack_Charges = 3;
    public const int ElectricAttack_Charges = 3;
}
