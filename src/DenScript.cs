/*
 * Keeps one den's name and ownership in the shared UserPrefs.DenRecord table as a "Name|Own"
 * string, and lets an owned den store and drop fruit and meat. Call_At_Start either writes the
 * inspector values into the table or loads the table and reads them back, and saveRecord goes
 * through DenSave to write and save the entry. Each add and remove method reloads the counts from
 * UserPrefs, changes them and saves them, then refreshes the den stats text and storage panel
 * through DisplayStats.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DenScript : MonoBehaviour {

    public string DenID;
    public string DenName;
    public bool OwnDen;
    public int FruitAmount;
    public int MeatAmount;
    public string RecordString;
    // The HUD's storage panel, wired in the scene: FindWithTag would not find it once hidden.
    public GameObject StoragePanel;
    public Hashtable DenRecord = new Hashtable();
    private GameObject droppedItem;
    private int count;
    
    public void Call_At_Start()
    {

        // When FirstTimeGameRun is false the inspector values are written out; otherwise the saved
        // table is loaded and this den's entry overwrites DenName and OwnDen.
        if (!UserPrefs.FirstTimeGameRun)
        {
            DenSave(DenID, DenName, OwnDen);
        }


        else
        {
            UserPrefs.Load();

            DenRecord = UserPrefs.DenRecord;
            // DenRecord must hold DenID, because a Hashtable returns null for a missing key and
            // calling ToString on that throws.
            RecordString = DenRecord[DenID].ToString();
            setDenValues(DenRecord[DenID].ToString());
        }
    }

    public void saveRecord()
    {
        QuestManager.Instance.TaskQuestCheck(DenName);
        DenSave(DenID, DenName, OwnDen);
    }
    private void setDenValues(string value)
    {
        // Example: "Den A|True" gives DenName "Den A" and OwnDen true. A name containing '|' would
        // split into extra fields and move the ownership text out of place.
        string[] fields = value.Split('|');
        DenName = fields[0];
        OwnDen = bool.Parse(fields[1]);
    }

    public void DisplayStats()
    {

        if (!GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.GetComponentInChildren<Text>())
        {
            return;
        }

        if (GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats == null)
        {
            return;
        }

        if (OwnDen==true)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.GetComponentInChildren<Text>().text = DenName + "\nOwned? : YES";
            if (StoragePanel)
            {
                // Reloads the counts first so the panel shows the shared UserPrefs values rather
                // than this instance's older fields.
                LoadData();
                StoragePanel.SetActive(true);
                StoragePanel.transform.FindChild("Fruit").transform.GetChild(0).GetComponent<Text>().text = FruitAmount.ToString();
                StoragePanel.transform.FindChild("Meat").transform.GetChild(0).GetComponent<Text>().text = MeatAmount.ToString();
            }
            
         }
         else if(OwnDen == false)
         {
             GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.GetComponentInChildren<Text>().text = DenName + "\nOwned? : NO";
             StoragePanel.SetActive(false);
         }
    }

    void DenSave(string ID, string Name, bool Own)
    {
        // A bool concatenates as "True" or "False", which bool.Parse in setDenValues reads back.
        RecordString = Name + "|" + Own;

        if (UserPrefs.DenRecord.ContainsKey(ID))
        {
            UserPrefs.DenRecord[ID] = RecordString;

        }
        else
        {
            UserPrefs.DenRecord.Add(ID, RecordString);
        }

        SaveRecord();
    }

    void SaveRecord()
    {
        UserPrefs.Save();
    }

    /// <summary>
    /// Reloads the shared UserPrefs count first, as RemoveFruit does, then adds one and saves it.
    /// </summary>
    public void AddFruit()
    {
        if (OwnDen == true)
        {
            LoadData();
            FruitAmount +=1;
            SaveData();
            DisplayStats();
        }
    }
    public void RemoveFruit()
    {
        if (OwnDen == true)
        {
            LoadData();
            if (FruitAmount > 0)
            {
                FruitAmount -= 1;

                // The drop appears one unit along world z from the Player-tagged object and is
                // renamed so it does not carry the "(Clone)" suffix.
                droppedItem = (GameObject)Instantiate(Resources.Load("FOXNPC/Fruit"), GameObject.FindWithTag("Player").transform.position + new Vector3(0, 0, 1), Quaternion.identity);
                droppedItem.name = "Fruit";
                

            }
            // Keeps the count from staying negative if the loaded value was already below zero.
            if (FruitAmount <= 0)
            {
                FruitAmount = 0;
            }
            SaveData();
            DisplayStats();
        }
    }
    public void AddMeat()
    {
        if (OwnDen == true)
        {
            LoadData();
            MeatAmount += 1;
            SaveData();
            DisplayStats();
        }
    }
    public void RemoveMeat()
    {
        if (OwnDen == true)
        {
            LoadData();
            if (MeatAmount > 0)
            {
                MeatAmount -= 1;

                droppedItem = (GameObject)Instantiate(Resources.Load("FOXNPC/Meat"), GameObject.FindWithTag("Player").transform.position + new Vector3(0, 0, 1), Quaternion.identity);
                droppedItem.name = "Meat";
            }
            if (MeatAmount <= 0)
            {
                MeatAmount = 0;
            }
            SaveData();
            DisplayStats();
        }
    }

    void SaveData()
    {
        // The counts live in single UserPrefs fields rather than per DenID, so every den reads and
        // writes the same fruit and meat totals.
        UserPrefs.fruits = FruitAmount;
        UserPrefs.Meat = MeatAmount;
        UserPrefs.Save();
    }

    void LoadData()
    {
        FruitAmount = UserPrefs.fruits;
        MeatAmount = UserPrefs.Meat;
    }
}
