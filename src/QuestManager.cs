using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Holds the three quest lists parsed from UserPrefs.QuestData. Progress counters count down, and a
/// quest completes once its counter reaches zero or below.
/// </summary>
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
    public List<KillSameTypeQuest> KillObjects;
    public List<EatType> EatObj;
    public List<Task> TaskObj;
    bool QuestComplete = false;
    bool BigPrize = false;
    LevelManager levelManager;

    public GameObject QuestButton;
    private Object Alldata;
    /// <summary>
    /// Needs an object tagged "LevelManager" in the scene, because the prize coroutine adds XP
    /// through it.
    /// </summary>
    void Start()
    {
        levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
        // Runs blink after 15 seconds and then every 25 seconds.
        InvokeRepeating("blink", 15f, 25f);
    }

    /// <summary>
    /// Turning the button off and on again restarts whatever runs on enable, such as an animation.
    /// Nothing happens if the button is missing.
    /// </summary>
    private void blink()
    {
        if (QuestButton)
        {
            QuestButton.SetActive(false);
            QuestButton.SetActive(true);
        }
    }

        /// <summary>
        /// Unless UserPrefs.FirstTimeGameRun is already set, the stored quest text is overwritten
        /// with the Quest/Quest resource. Newlines are stripped first so the separators stay on one
        /// line.
        /// </summary>
        public void setQuest()
        {
            if (!(UserPrefs.FirstTimeGameRun))
            {
                UserPrefs.QuestData = Resources.Load("Quest/Quest", typeof(TextAsset)).ToString().Replace("\n", string.Empty);
                UserPrefs.SaveQuest();
            }
        
        ReadString();
        
    }
    /// <summary>
    /// Format: groups are split by '+', records by '|', and fields by ','. Field order is type,
    /// count, name, completed, prize, detail. For example, "kill,3,Zebra,False,50,Hunt zebras"
    /// gives a kill quest with 3 left and a prize of 50.
    /// </summary>
    void ReadString()
    {
        // An empty group or a trailing '|' produces an empty record. Its first field contains no
        // keyword, so it is skipped without indexing past Det[0].
        string[] values = UserPrefs.QuestData.Split('+');
        KillObjects = new List<KillSameTypeQuest>();
        EatObj = new List<EatType>();
        TaskObj = new List<Task>();
        foreach (var q in values)
        {
            string[] Ques = q.Split('|');
            foreach (var item in Ques)
            {
                string[] Det = item.Split(',');
                // Matching uses Contains, so a type field holding several keywords adds one entry
                // per keyword. "Den", "Drink", "Attack", "Find" and "Mate" all go into TaskObj.
                if (Det[0].Contains("kill"))
                {
                    KillSameTypeQuest newQuest = new KillSameTypeQuest();
                    newQuest.KillObjectName = Det[2];
                    // The count comes before the name in the text. int.Parse and bool.Parse throw
                    // on malformed fields, and fewer than six fields throws on indexing.
                    newQuest.killNumberOfObject = int.Parse(Det[1]);
                    newQuest.isQuestCompleted = bool.Parse(Det[3]);
                    newQuest.Prize = int.Parse(Det[4]);
                    newQuest.Detail = Det[5];
                    KillObjects.Add(newQuest);
                }
                if (Det[0].Contains("Den"))
                {
                    Task Objective = new Task();
                    Objective.Name = Det[2];
                    Objective.Number = int.Parse(Det[1]);
                    Objective.isQuestCompleted = bool.Parse(Det[3]);
                    Objective.Prize = int.Parse(Det[4]);
                    Objective.Detail = Det[5];
                    TaskObj.Add(Objective);
                }
                if (Det[0].Contains("Eat"))
                {
                    EatType EatObject = new EatType();
                    EatObject.EatName = Det[2];
                    EatObject.EatNumber = int.Parse(Det[1]);
                    EatObject.isQuestCompleted = bool.Parse(Det[3]);
                    EatObject.Prize = int.Parse(Det[4]);
                    EatObject.Detail = Det[5];
                    EatObj.Add(EatObject);
                }
                if (Det[0].Contains("Drink"))
                {
                    Task Objective = new Task();
                    Objective.Name = Det[2];
                    Objective.Number = int.Parse(Det[1]);
                    Objective.isQuestCompleted = bool.Parse(Det[3]);
                    Objective.Prize = int.Parse(Det[4]);
                    Objective.Detail = Det[5];
                    TaskObj.Add(Objective);
                }
                if (Det[0].Contains("Attack"))
                {
                    Task Objective = new Task();
                    Objective.Name = Det[2];
                    Objective.Number = int.Parse(Det[1]);
                    Objective.isQuestCompleted = bool.Parse(Det[3]);
                    Objective.Prize = int.Parse(Det[4]);
                    Objective.Detail = Det[5];
                    TaskObj.Add(Objective);
                }
                if (Det[0].Contains("Find"))
                {
                    Task Objective = new Task();
                    Objective.Name = Det[2];
                    Objective.Number = int.Parse(Det[1]);
                    Objective.isQuestCompleted = bool.Parse(Det[3]);
                    Objective.Prize = int.Parse(Det[4]);
                    Objective.Detail = Det[5];
                    TaskObj.Add(Objective);
                }
                if (Det[0].Contains("Mate"))
                {
                    Task Objective = new Task();
                    Objective.Name = Det[2];
                    Objective.Number = int.Parse(Det[1]);
                    Objective.isQuestCompleted = bool.Parse(Det[3]);
                    Objective.Prize = int.Parse(Det[4]);
                    Objective.Detail = Det[5];
                    TaskObj.Add(Objective);
                }

            }
        }
    }
    /// <summary>
    /// Rebuilds the quest text from the in-memory lists and then reparses it. Each Task is written
    /// under the type chosen by matching substrings of its Name. A Task whose Name matches none of
    /// the listed substrings is not written, and one that matches several is written several times.
    /// </summary>
    void SaveString()
    {
        string temp = string.Empty;
        // A leading '+' makes the first group empty, which ReadString skips.
        temp += "+";
        foreach (KillSameTypeQuest OKs in KillObjects)
        {
            // bool is written as "True" or "False", which bool.Parse reads back. A ',' or '|'
            // inside Detail or a name would shift the fields on reload.
            temp += "kill,"+OKs.killNumberOfObject+","+OKs.KillObjectName+","+OKs.isQuestCompleted+","+OKs.Prize+","+OKs.Detail+"|";


        }
        temp += "+";
        foreach (Task TOs in TaskObj)
        {
            if (TOs.Name.Contains("Den"))
                temp += "Den,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";


        }
        temp += "+";
        foreach (EatType EOs in EatObj)
        {

            temp += "Eat,"+EOs.EatNumber+","+EOs.EatName+","+EOs.isQuestCompleted+","+EOs.Prize+","+EOs.Detail+"|";
        }
        temp += "+";
        foreach (Task TOs in TaskObj)
        {
            if (TOs.Name.Contains("Water"))
                temp += "Drink,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";
        }
        temp += "+";
        foreach (Task TOs in TaskObj)
        {
            if (TOs.Name.Contains("ElectricAttack"))
                temp += "Attack,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";
            if (TOs.Name.Contains("PowerAttack"))
                temp += "Attack,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";
            if (TOs.Name.Contains("FindElectricAtack"))
                temp += "Attack,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";
            if (TOs.Name.Contains("FindPowerAtack"))
                temp += "Attack,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";
            if (TOs.Name.Contains("FindSeaShellBlackPearl"))
                temp += "Attack,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";
        }
        temp += "+";
        foreach (Task TOs in TaskObj)
        {
            if (TOs.Name.Contains("Pride Rocks"))
                temp += "Den,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";
            if (TOs.Name.Contains("Big Rocks"))
                temp += "Den,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";
            if (TOs.Name.Contains("Ancient Rocks"))
                temp += "Den,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";
        }
        temp += "+";
        foreach (Task TOs in TaskObj)
        {
            if (TOs.Name.Contains("Mate"))
                temp += "Mate,"+TOs.Number+","+TOs.Name+","+TOs.isQuestCompleted+","+TOs.Prize+","+TOs.Detail+"|";

        }

        // Reparsing replaces every list object. References to old entries held elsewhere no longer
        // see updates.
        UserPrefs.QuestData = temp;
        UserPrefs.Save();
        ReadString();
        // Refreshes an open quest panel so it matches the lists that were just rebuilt.
        if (FindObjectOfType<QuestStats>())
        {
            FindObjectOfType<QuestStats>().GetQuetsObjects();
            FindObjectOfType<QuestStats>().UpdateTextt();
        }
    }

    /// <summary>
    /// Every kill quest whose name contains the given name is decremented, including quests already
    /// completed, so counters can go negative. An empty name matches every quest.
    /// </summary>
    public void KillQuestCheck(string name)
    {
        foreach (KillSameTypeQuest KS in KillObjects)
        {
            if (KS.KillObjectName.Contains(name))
            {

                KS.killNumberOfObject--;
                // The completed flag makes sure the gem and prize are paid once per quest even
                // though the counter keeps falling.
                if (KS.killNumberOfObject <= 0 && (!KS.isQuestCompleted))
                {
                    UserPrefs.Gems = UserPrefs.Gems + 1;
                    KS.isQuestCompleted = true;
                    StartCoroutine(GetQuestCompletePrize(KS.Prize));
                }
            }
        }
        // Saved once after the loop, since SaveString replaces KillObjects: every matching
        // quest's count is kept.
        SaveString();
    }
    /// <summary>
    /// Same rules as KillQuestCheck, but completing an eat quest gives 2 gems instead of 1.
    /// </summary>
    public void EatQuestCheck(string name)
    {
        foreach (EatType Es in EatObj)
        {
            if (Es.EatName.Contains(name))
            {
                Es.EatNumber--;
                if ((Es.EatNumber <= 0) && (!Es.isQuestCompleted))
                {
                    UserPrefs.Gems = UserPrefs.Gems + 2;
                    Es.isQuestCompleted = true;
                    StartCoroutine(GetQuestCompletePrize(Es.Prize));
                }

            }
        }
        SaveString();
    }
    /// <summary>
    /// Unlike the kill and eat checks, this stops at the first quest it completes. Matching quests
    /// before that one are still decremented.
    /// </summary>
    public void TaskQuestCheck(string name)
    {
        foreach (Task TS in TaskObj)
        {
            if (TS.Name.Contains(name))
            {
                Debug.Log("inside quest check");
                TS.Number--;
                if ((TS.Number <= 0) && (!TS.isQuestCompleted))
                {
                    UserPrefs.Gems = UserPrefs.Gems + 1;
                    TS.isQuestCompleted = true;
                    SaveString();
                    StartCoroutine(GetQuestCompletePrize(TS.Prize));
                    break;
                }

            }
        }
    }
    /// <summary>
    /// Waits until no object tagged "PopUp" exists, then waits another 2.5 seconds, so that two
    /// completions do not show overlapping popups. Each completion runs its own coroutine.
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
            // Needs a UI/Quest Complete resource that carries a PopUp component.
            var QuestComplete = (GameObject)Instantiate(Resources.Load("UI/Quest Complete"), Vector3.zero, Quaternion.identity);

            UserPrefs.QuestCompleted++;

            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("QuestComplete");

            SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:QuestCompleted " + UserPrefs.QuestCompleted);
            QuestComplete.GetComponent<PopUp>().Value = Prize;

            // The prize goes to XP. Gems were already granted by the caller before this coroutine
            // started.
            levelManager.IncreaseInXp(Prize);
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }
}
