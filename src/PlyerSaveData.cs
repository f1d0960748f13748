/*
 * Spawns the player's group at scene start and stores each unit as a record string
 * "ID|Name|Gender|Position|Color" in a Hashtable keyed "1", "2", and so on, where key "1" is the
 * leader. When FirstTimeGameRun is false, a new leader is created and recorded. Otherwise saved
 * records are loaded and spawned. Start then sets up quests, game data, the HUD and tutorial, the
 * cub or grown-cub partner, quality, and the game state. It finishes by collecting the leader and
 * partners into Pride.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Utility;
public class PlyerSaveData : MonoBehaviour
{
    public Transform PlayerStartPosition;
    public GameObject AllAnimals;
    GameObject unit;
    int count;
    string Name;
    string ID;
    public string RecordString;
    public Hashtable PlayerRecord = new Hashtable();
    private Controller unitController = new Controller();
    public List<GameObject> Pride;

    void Start()
    {
        UserPrefs.Load();
        if (UserPrefs.FirstTimeGameRun == false)
        {
            Name = Constants.Main_Lion_Names[0];
            count = PlayerRecord.Count;
            unit = (GameObject)Instantiate(Resources.Load("Prefabs/SharkKiller"), PlayerStartPosition.position, Quaternion.identity);
            // Int Random.Range excludes its upper bound, so the ID suffix is 1 to 14. The record
            // stores the first main name, gender "M", the start position via Vector3.ToString, and
            // the RGB hex color of the first SkinnedMeshRenderer under "Shark".
            ID = Name + Random.Range(1, 15);
            unitController.DataKey = ID;
            RecordString = ID + "|" + Name + "|" + "M" + "|" + PlayerStartPosition.position.ToString() + "|" + unit.transform.FindChild("Shark").GetComponentInChildren<SkinnedMeshRenderer>().material.color.ToHexStringRGB();
            count++;
            // The key is Count + 1, so an empty table puts the leader under "1", where LoadRecord
            // expects it.
            PlayerRecord.Add(count.ToString(), RecordString);
            SaveRecord();
            // SetData reads the record string to configure the unit. The camera then follows the
            // "FollowTarget" child.
            unitController = unit.GetComponent<Controller>();
            unitController.Data = RecordString;
            unitController.SetData();
            Camera.main.GetComponent<SmoothFollow>().target = unit.transform.FindChild("FollowTarget").transform;
        }
        else
        {
            LoadRecord();
        }
        SingletonForScripts<QuestManager>.Instance.setQuest();
        SingletonForScripts<GameManager>.Instance.LoadDataAfterUserPrefLoad();
        AllAnimals.SetActive(true);
        SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
        SingletonForScripts<UIReferenceManager>.Instance.HideHud();
        // The HUD stays hidden until the coroutine shows it and starts the tutorial one second
        // later.
        StartCoroutine(startTutorialWithdelay());
        // From level index 6 on, an existing ungrown cub becomes a partner. In every other case
        // ActiveCub runs, and it spawns a cub only when hasCub is true.
        if (UserPrefs.CurrentLevel >= 6)
        {
            if (UserPrefs.hasCub == true)
            {
                if (UserPrefs.isGrownCubUp == false)
                {
                    ActiveCubAsPartner();
                }
                else
                {
                    ActiveCub();
                }
            }
            else
            {
                ActiveCub();
            }
        }
        else
        {
            ActiveCub();
        }
        SingletonForScripts<QualitySetting>.Instance.Start();
        SingletonForScripts<GameManager>.Instance.SetGameState(GameManager.GameState.GamePlay);
        // Runs after all spawning, so Pride sees every unit tagged at this point.
        SetPride();
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Start");
    }
    IEnumerator startTutorialWithdelay()
    {
        yield return new WaitForSeconds(1f);
        SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
        GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().Tutorial_Start();
    }
    public void SaveUnit(string ID, string Name, string Gender, Vector3 StartPosition, string tintColor)
    {
        Debug.Log("Start position is : " + StartPosition);
        // A new record would go under key Count + 1.
        count = PlayerRecord.Count;
        RecordString = ID + "|" + Name + "|" + Gender + "|" + StartPosition.ToString() + "|" + tintColor;
        // Keys are assumed contiguous from "1" to Count. The ID field must equal the ID, so "Finn1"
        // does not take the record of "Finn12".
        for (int i = 0; i < count; i++)
        {
            if (PlayerRecord[string.Empty + (i + 1)] != null)
            {
                if (PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0] == ID)
                {
                    Debug.Log("This id is there : " + ID);
                    PlayerRecord[string.Empty + (i + 1)] = RecordString;
                    SaveRecord();
                    return;
                }
            }
        }

        // When no record has this ID, the record is appended under the next key and the new group
        // size is logged.
        count++;
        PlayerRecord.Add(count.ToString(), RecordString);
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Pride " + count);
        SaveRecord();
    }
    public void ActiveCub()
    {
        if (UserPrefs.hasCub == true)
        {
            Instantiate(Resources.Load("SharkGameAnimals/Cub"), GameObject.Find("Cub Area").transform.position, Quaternion.identity);
        }
    }
    public void ActiveCubAsPartner()
    {
        // The flags and the grown cub's record are saved at once, so the promotion never repeats
        // and the new partner comes back on a later load.
        UserPrefs.hasCub = false;
        UserPrefs.isGrownCubUp = true;
        // Needs a "Player"-tagged object already in the scene, so it follows the leader spawn in
        // Start. The partner appears at the leader's position offset by (15, 0, -15).
        GameObject grownCub = (GameObject)Instantiate(Resources.Load("SharkGameAnimals/SharkMalePartner"), GameObject.FindWithTag("Player").transform.position + new Vector3(15, 0, -15), Quaternion.identity);
        // Int Random.Range excludes the upper bound, so any index of Lion_Names can be picked. The
        // name is also used as the object's name.
        grownCub.GetComponent<Controller>().Name = Constants.Lion_Names[Random.Range(0, Constants.Lion_Names.Length)];
        grownCub.name = grownCub.GetComponent<Controller>().Name;
        grownCub.GetComponent<Controller>().SaveData();
        UserPrefs.Save();
    }
    public void SaveRecord()
    {
        // Hands the same table object to UserPrefs before saving.
        UserPrefs.PlayerRecord = PlayerRecord;
        UserPrefs.Save();
    }
    /// <summary>
    /// Reads keys "1" to "3" only. Key "1" is read without a null check and spawns the leader at
    /// PlayerStartPosition. Keys "2" and "3", when present, spawn partners at the origin by gender.
    /// </summary>
    public void LoadRecord()
    {
        UserPrefs.Load();
        PlayerRecord = UserPrefs.PlayerRecord;

        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                unit = (GameObject)Instantiate(Resources.Load("Prefabs/SharkKiller"), PlayerStartPosition.position, Quaternion.identity);
                unitController = unit.GetComponent<Controller>();
                unitController.DataKey = PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0];
                unitController.Data = PlayerRecord[string.Empty + (i + 1)].ToString();
                unitController.SetData();
                Camera.main.GetComponent<SmoothFollow>().target = unit.transform.FindChild("FollowTarget").transform;
            }
            else
            {
                if (PlayerRecord[string.Empty + (i + 1)] != null)
                {
                    // Field 2 is the gender. Any value other than "M" or "F" leaves unit as the
                    // previous object.
                    if (PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[2] == "M")
                    {
                        unit = (GameObject)Instantiate(Resources.Load("SharkGameAnimals/SharkMalePartner"), Vector3.zero, Quaternion.identity);
                        unitController = unit.GetComponent<Controller>();
                        unitController.DataKey = PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0];
                        unitController.Data = PlayerRecord[string.Empty + (i + 1)].ToString();
                        unitController.SetData();
                    }
                    if (PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[2] == "F")
                    {
                        unit = (GameObject)Instantiate(Resources.Load("SharkGameAnimals/SharkFemalePartner"), Vector3.zero, Quaternion.identity);
                        unitController = unit.GetComponent<Controller>();
                        unitController.DataKey = PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0];
                        unitController.Data = PlayerRecord[string.Empty + (i + 1)].ToString();
                        unitController.SetData();
                    }
                    // Disabling and re-enabling the NavMeshAgent re-binds it to the NavMesh at the
                    // unit's current position, which matters if SetData moved the unit away from
                    // the origin.
                    unit.GetComponent<NavMeshAgent>().enabled = false;
                    unit.GetComponent<NavMeshAgent>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilt from tags on each call, with the leader first and then partners in
    /// FindGameObjectsWithTag order. If no "Player" object exists, the first entry is null.
    /// </summary>
    public void SetPride()
    {
        Pride = new List<GameObject>();
        Pride.Add(GameObject.FindWithTag("Player"));
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("PlayerPartner"))
        {
            Pride.Add(go);
        }
    }
}
