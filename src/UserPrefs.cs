/*
 * Keeps the saved game in static fields and moves it to and from PlayerPrefs. Load reads every
 * field, falling back to the same defaults as the initializers; Save writes them all and flushes,
 * and SaveQuest writes only QuestData. Flags are stored as 0 or 1, and the two record tables as
 * text through TableToString and StringToTable. Until Load runs the fields hold their initial
 * values.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The saved game, kept through PlayerPrefs. Load replaces every value with the saved one, or the
/// default when nothing is saved yet. isSound and isMusic true mean muted.
/// </summary>
public static class UserPrefs
{
    public static int Gems = 0;
    public static int CurrentLevel = 0;
    public static int CurrentLevelXP = 0;
    /// <summary>
    /// Stats start at 4, the first stat the Constants cost tables cover.
    /// </summary>
    public static int Agility = 4;
    public static int dexterity = 4;
    public static int vitality = 4;
    public static int PowerAttack = 0;
    public static int ElectricAttack = 0;
    public static bool hasCub = false;
    public static bool isGrownCubUp = false;
    public static int fruits = 0;
    public static int Meat = 0;
    public static string QuestData = "";
    public static int QuestCompleted = 0;
    public static bool isSound = false;
    public static bool isMusic = false;
    public static bool FirstTimeGameRun = false;
    /// <summary>
    /// After Load the tables hold string keys and values, whatever types were put in before saving.
    /// </summary>
    public static Hashtable PlayerRecord = new Hashtable();
    public static Hashtable DenRecord = new Hashtable();

    // Record tables are stored as "key<TAB>value" lines; saved values hold '|', '(' and ',' but
    // never tabs or newlines.
    private const char EntrySeparator = '\n';
    private const char KeySeparator = '\t';

    public static void Load()
    {
        Gems = PlayerPrefs.GetInt("Gems", 0);
        CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
        CurrentLevelXP = PlayerPrefs.GetInt("CurrentLevelXP", 0);
        Agility = PlayerPrefs.GetInt("Agility", 4);
        dexterity = PlayerPrefs.GetInt("dexterity", 4);
        vitality = PlayerPrefs.GetInt("vitality", 4);
        PowerAttack = PlayerPrefs.GetInt("PowerAttack", 0);
        ElectricAttack = PlayerPrefs.GetInt("ElectricAttack", 0);
        // Only a stored 1 reads as true.
        hasCub = PlayerPrefs.GetInt("hasCub", 0) == 1;
        isGrownCubUp = PlayerPrefs.GetInt("isGrownCubUp", 0) == 1;
        fruits = PlayerPrefs.GetInt("fruits", 0);
        Meat = PlayerPrefs.GetInt("Meat", 0);
        QuestData = PlayerPrefs.GetString("QuestData", "");
        QuestCompleted = PlayerPrefs.GetInt("QuestCompleted", 0);
        isSound = PlayerPrefs.GetInt("isSound", 0) == 1;
        isMusic = PlayerPrefs.GetInt("isMusic", 0) == 1;
        FirstTimeGameRun = PlayerPrefs.GetInt("FirstTimeGameRun", 0) == 1;
        // A missing key reads as an empty string and so an empty table.
        PlayerRecord = StringToTable(PlayerPrefs.GetString("PlayerRecord", ""));
        DenRecord = StringToTable(PlayerPrefs.GetString("DenRecord", ""));
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("Gems", Gems);
        PlayerPrefs.SetInt("CurrentLevel", CurrentLevel);
        PlayerPrefs.SetInt("CurrentLevelXP", CurrentLevelXP);
        PlayerPrefs.SetInt("Agility", Agility);
        PlayerPrefs.SetInt("dexterity", dexterity);
        PlayerPrefs.SetInt("vitality", vitality);
        PlayerPrefs.SetInt("PowerAttack", PowerAttack);
        PlayerPrefs.SetInt("ElectricAttack", ElectricAttack);
        PlayerPrefs.SetInt("hasCub", hasCub ? 1 : 0);
        PlayerPrefs.SetInt("isGrownCubUp", isGrownCubUp ? 1 : 0);
        PlayerPrefs.SetInt("fruits", fruits);
        PlayerPrefs.SetInt("Meat", Meat);
        PlayerPrefs.SetString("QuestData", QuestData);
        PlayerPrefs.SetInt("QuestCompleted", QuestCompleted);
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("isMusic", isMusic ? 1 : 0);
        PlayerPrefs.SetInt("FirstTimeGameRun", FirstTimeGameRun ? 1 : 0);
        PlayerPrefs.SetString("PlayerRecord", TableToString(PlayerRecord));
        PlayerPrefs.SetString("DenRecord", TableToString(DenRecord));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes QuestData alone; other changes wait for Save.
    /// </summary>
    public static void SaveQuest()
    {
        PlayerPrefs.SetString("QuestData", QuestData);
        PlayerPrefs.Save();
    }

    private static string TableToString(Hashtable table)
    {
        string text = string.Empty;
        foreach (DictionaryEntry entry in table)
        {
            // Each entry becomes key, tab, value and newline, in the table's enumeration order, so
            // an empty table saves as an empty string.
            text += entry.Key.ToString() + KeySeparator + entry.Value.ToString() + EntrySeparator;
        }
        return text;
    }

    private static Hashtable StringToTable(string text)
    {
        Hashtable table = new Hashtable();
        // The trailing newline leaves an empty last piece, which is skipped; text holding a\t1 and
        // b\t2, each ending in a newline, gives {a=1, b=2}.
        foreach (string line in text.Split(EntrySeparator))
        {
            if (line != string.Empty)
            {
                string[] pair = line.Split(KeySeparator);
                // Assigning through the indexer lets a repeated key keep its last value; values
                // stay strings.
                table[pair[0]] = pair[1];
            }
        }
        return table;
    }
}
