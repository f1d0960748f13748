/*
 * Keeps the player's quests as three lists parsed from the text in UserPrefs.QuestData. As
 * gameplay reports kills, eating and other tasks, it counts their progress down and writes the
 * lists back to that text. The text holds groups split by '+', records split by '|', and six comma
 * fields per record: keyword, count, name, completed flag, prize, detail. setQuest must run before
 * any check method, because ReadString is what creates the lists. A finished quest adds gems at
 * once and starts a coroutine that later shows a popup, plays a sound, logs an event and grants
 * the prize as XP; after each save an active QuestStats panel is rebuilt from the fresh lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class QuestManager : SingletonForScripts<QuestManager>
{
    [System.Serializable]
    public class KillSameTypeQuest
    {
        public string KillObjectName;
        public int killNumberOfObject;
        public bool isQuestCompleted;
        public int Prize;
        public string Detail;
    }
    [System.Serializable]
    public class EatType
    {
        public string EatName;
        public int EatNumber;
        public bool isQuestCompleted;
        public int Prize;
        public string Detail;
    }
    [System.Serializable]
    public class Task
    {
        public string Name;
        public int Number;
        public bool isQuestCompleted;
        public int Prize;
        public string Detail;
    }
    /// <summary>
    /// ReadString replaces all three lists with new objects, so references to their elements go
    /// stale after every save.
    /// </summary>
    public List<KillSameTypeQuest> KillObjects;
    public List<EatType> EatObj;
    public List<Task> TaskObj;
    bool QuestComplete = false;
    bool BigPrize = false;
    /// <summary>
    /// Found by tag in Start, so Start throws when no object is tagged LevelManager. The prize
    /// coroutine uses it to add XP.
    /// </summary>
    LevelManager levelManager;

    public GameObject QuestButton;
    private Object Alldata;
    void Start()
    {
        levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
        // Unity messaging calls blink by name, first 15 seconds after Start and then every 25
        // seconds, so renaming the method stops the calls without an error.
        InvokeRepeating("blink", 15f, 25f);
    }

    private void blink()
    {
        // Turning the button off and on in one frame runs the OnDisable and OnEnable callbacks of
        // the button and its components, with no visible gap.
        if (QuestButton)
        {
            QuestButton.SetActive(false);
            QuestButton.SetActive(true);
        }
    }

        public void setQuest()
        {
            // The default quest text is loaded from the Resources asset Quest/Quest only when
            // FirstTimeGameRun is false; otherwise the stored QuestData is kept. '\n' characters
            // are stripped from the asset text before it is stored.
            if (!(UserPrefs.FirstTimeGameRun))
            {
                UserPrefs.QuestData = Resources.Load("Quest/Quest", typeof(TextAsset)).ToString().Replace("\n", string.Empty);
                UserPrefs.SaveQuest();
            }
        
        ReadString();
        
    }
    void ReadString()
    {
        // An empty group or a trailing '|' produces an empty record. Its first field contains no
        // keyword, so it is skipped without indexing past fields[0].
        string[] values = UserPrefs.QuestData.Split('+');
        KillObjects = new List<KillSameTypeQuest>();
        EatObj = new List<EatType>();
        TaskObj = new List<Task>();
        foreach (var group in values)
        {
            string[] records = group.Split('|');
            foreach (var item in records)
            {
                string[] fields = item.Split(',');
                // Each keyword is tested with Contains in its own if, so a first field holding two
                // keywords yields two entries. A record with fewer than six fields throws
                // IndexOutOfRangeException, and a non-numeric count or prize makes int.Parse
                // throw. A comma inside Detail cuts it short, because only fields[5] is kept.
                // Example: 'kill,5,Hyena,False,100,Kill hyenas' gives name Hyena, count 5, not
                // completed, prize 100.
                if (fields[0].Contains("kill"))
                {
                    KillSameTypeQuest newQuest = new KillSameTypeQuest();
                    newQuest.KillObjectName = fields[2];
                    newQuest.killNumberOfObject = int.Parse(fields[1]);
                    newQuest.isQuestCompleted = bool.Parse(fields[3]);
                    newQuest.Prize = int.Parse(fields[4]);
                    newQuest.Detail = fields[5];
                    KillObjects.Add(newQuest);
                }
                // Den, Drink, Attack, Find and Mate records all land in TaskObj in the order they
                // appear in the text. QuestStats uses that order for its rows.
                if (fields[0].Contains("Den"))
                {
                    Task Objective = new Task();
                    Objective.Name = fields[2];
                    Objective.Number = int.Parse(fields[1]);
                    Objective.isQuestCompleted = bool.Parse(fields[3]);
                    Objective.Prize = int.Parse(fields[4]);
                    Objective.Detail = fields[5];
                    TaskObj.Add(Objective);
                }
                if (fields[0].Contains("Eat"))
                {
                    EatType EatObject = new EatType();
                    EatObject.EatName = fields[2];
                    EatObject.EatNumber = int.Parse(fields[1]);
                    EatObject.isQuestCompleted = bool.Parse(fields[3]);
                    EatObject.Prize = int.Parse(fields[4]);
                    EatObject.Detail = fields[5];
                    EatObj.Add(EatObject);
                }
                if (fields[0].Contains("Drink"))
                {
                    Task Objective = new Task();
                    Objective.Name = fields[2];
                    Objective.Number = int.Parse(fields[1]);
                    Objective.isQuestCompleted = bool.Parse(fields[3]);
                    Objective.Prize = int.Parse(fields[4]);
                    Objective.Detail = fields[5];
                    TaskObj.Add(Objective);
                }
                if (fields[0].Contains("Attack"))
                {
                    Task Objective = new Task();
                    Objective.Name = fields[2];
                    Objective.Number = int.Parse(fields[1]);
                    Objective.isQuestCompleted = bool.Parse(fields[3]);
                    Objective.Prize = int.Parse(fields[4]);
                    Objective.Detail = fields[5];
                    TaskObj.Add(Objective);
                }
                if (fields[0].Contains("Find"))
                {
                    Task Objective = new Task();
                    Objective.Name = fields[2];
                    Objective.Number = int.Parse(fields[1]);
                    Objective.isQuestCompleted = bool.Parse(fields[3]);
                    Objective.Prize = int.Parse(fields[4]);
                    Objective.Detail = fields[5];
                    TaskObj.Add(Objective);
                }
                if (fields[0].Contains("Mate"))
                {
                    Task Objective = new Task();
                    Objective.Name = fields[2];
                    Objective.Number = int.Parse(fields[1]);
                    Objective.isQuestCompleted = bool.Parse(fields[3]);
                    Objective.Prize = int.Parse(fields[4]);
                    Objective.Detail = fields[5];
                    TaskObj.Add(Objective);
                }

            }
        }
    }
    /// <summary>
    /// Rebuilds QuestData from scratch as seven groups, each opened by '+', so the text starts with
    /// an empty group. Kill and eat quests are written whole. Each Task is written once for every
    /// Name test it passes, under that group's keyword, and a Task that passes none is left out and
    /// is gone after the ReadString call at the end. The group order also sets TaskObj's order
    /// after re-reading.
    /// </summary>
    void SaveString()
    {
        string questData = string.Empty;
        questData += "+";
        foreach (KillSameTypeQuest killQuest in KillObjects)
        {
            questData += "kill,"+killQuest.killNumberOfObject+","+killQuest.KillObjectName+","+killQuest.isQuestCompleted+","+killQuest.Prize+","+killQuest.Detail+"|";


        }
        questData += "+";
        foreach (Task task in TaskObj)
        {
            if (task.Name.Contains("Den"))
                questData += "Den,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";


        }
        questData += "+";
        foreach (EatType eatQuest in EatObj)
        {

            questData += "Eat,"+eatQuest.EatNumber+","+eatQuest.EatName+","+eatQuest.isQuestCompleted+","+eatQuest.Prize+","+eatQuest.Detail+"|";
        }
        questData += "+";
        foreach (Task task in TaskObj)
        {
            if (task.Name.Contains("Water"))
                questData += "Drink,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";
        }
        questData += "+";
        foreach (Task task in TaskObj)
        {
            if (task.Name.Contains("ElectricAttack"))
                questData += "Attack,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";
            if (task.Name.Contains("PowerAttack"))
                questData += "Attack,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";
            if (task.Name.Contains("FindElectricAtack"))
                questData += "Attack,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";
            if (task.Name.Contains("FindPowerAtack"))
                questData += "Attack,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";
            if (task.Name.Contains("FindSeaShellBlackPearl"))
                questData += "Attack,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";
        }
        questData += "+";
        foreach (Task task in TaskObj)
        {
            if (task.Name.Contains("Pride Rocks"))
                questData += "Den,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";
            if (task.Name.Contains("Big Rocks"))
                questData += "Den,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";
            if (task.Name.Contains("Ancient Rocks"))
                questData += "Den,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";
        }
        questData += "+";
        foreach (Task task in TaskObj)
        {
            if (task.Name.Contains("Mate"))
                questData += "Mate,"+task.Number+","+task.Name+","+task.isQuestCompleted+","+task.Prize+","+task.Detail+"|";

        }

        // Stores and saves the text, then re-parses it so the in-memory lists match exactly what
        // was written.
        UserPrefs.QuestData = questData;
        UserPrefs.Save();
        ReadString();
        // FindObjectOfType only finds active objects, so a hidden panel is not refreshed here;
        // QuestStats refreshes itself in OnEnable.
        if (FindObjectOfType<QuestStats>())
        {
            FindObjectOfType<QuestStats>().GetQuetsObjects();
            FindObjectOfType<QuestStats>().UpdateTextt();
        }
    }

    /// <summary>
    /// Counts down every kill quest whose name contains the given name; an empty name matches all
    /// of them. Completion happens once, guarded by isQuestCompleted, and adds one gem plus the
    /// delayed prize.
    /// </summary>
    public void KillQuestCheck(string name)
    {
        foreach (KillSameTypeQuest killQuest in KillObjects)
        {
            if (killQuest.KillObjectName.Contains(name))
            {

                killQuest.killNumberOfObject--;
                if (killQuest.killNumberOfObject <= 0 && (!killQuest.isQuestCompleted))
                {
                    UserPrefs.Gems = UserPrefs.Gems + 1;
                    killQuest.isQuestCompleted = true;
                    StartCoroutine(GetQuestCompletePrize(killQuest.Prize));
                }
            }
        }
        // Saved once after the loop, since SaveString replaces KillObjects: every matching
        // quest's count is kept.
        SaveString();
    }
    /// <summary>
    /// Works like KillQuestCheck for eat quests, but a completion adds two gems.
    /// </summary>
    public void EatQuestCheck(string name)
    {
        foreach (EatType eatQuest in EatObj)
        {
            if (eatQuest.EatName.Contains(name))
            {
                eatQuest.EatNumber--;
                if ((eatQuest.EatNumber <= 0) && (!eatQuest.isQuestCompleted))
                {
                    UserPrefs.Gems = UserPrefs.Gems + 2;
                    eatQuest.isQuestCompleted = true;
                    StartCoroutine(GetQuestCompletePrize(eatQuest.Prize));
                }

            }
        }
        SaveString();
    }
    /// <summary>
    /// Unlike the other checks, this saves only when a task completes. Decrements that complete
    /// nothing stay in memory until the next SaveString from any check.
    /// </summary>
    public void TaskQuestCheck(string name)
    {
        foreach (Task task in TaskObj)
        {
            if (task.Name.Contains(name))
            {
                Debug.Log("inside quest check");
                task.Number--;
                if ((task.Number <= 0) && (!task.isQuestCompleted))
                {
                    UserPrefs.Gems = UserPrefs.Gems + 1;
                    task.isQuestCompleted = true;
                    // SaveString replaces TaskObj while this foreach keeps walking the old list.
                    // The break ends the loop before later matches can change objects that are no
                    // longer in TaskObj, so each call handles at most one completion.
                    SaveString();
                    StartCoroutine(GetQuestCompletePrize(task.Prize));
                    break;
                }

            }
        }
    }
    /// <summary>
    /// Polls once a second until no active object is tagged PopUp, then waits 2.5 more seconds,
    /// shows the Quest Complete popup with Prize as its value and adds Prize as XP. Coroutines that
    /// pass the wait in the same frame show their popups together.
    /// </summary>
    IEnumerator GetQuestCompletePrize(int Prize)
    {
        while (GameObject.FindWithTag("PopUp"))
        {
            yield return new WaitForSeconds(1);
        }


        if (!GameObject.FindWithTag("PopUp"))
        {

            yield return new WaitForSeconds(2.5f);
            var questCompletePopup = (GameObject)Instantiate(Resources.Load("UI/Quest Complete"), Vector3.zero, Quaternion.identity);

            // The running count of finished quests goes into the analytics event name; for
            // example, the third gives 'GamePlay:QuestCompleted 3'.
            UserPrefs.QuestCompleted++;

            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("QuestComplete");

            SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:QuestCompleted " + UserPrefs.QuestCompleted);
            questCompletePopup.GetComponent<PopUp>().Value = Prize;

            levelManager.IncreaseInXp(Prize);
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }
}
