/*
 * Fills the rows of a quest panel from QuestManager's lists: TaskObj first, then KillObjects, then
 * EatObj, numbering rows consecutively from 1. Rows are the direct children of quest_panel_parent
 * in hierarchy order. They are collected again on Start, on OnEnable and when a QuestManager save
 * finds this panel, each time just before the text is rewritten. Each row needs children named
 * MissionNumber, Discription, Data/Prize, Data/Number and Check, plus an Image on the row itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestStats : MonoBehaviour
{
    public Transform quest_panel_parent;
    public Transform[] all_quests;
    public Color newcolor;

    /// <summary>
    /// A single row cursor shared by all three loops, reset at the start of each UpdateTextt.
    /// </summary>
    int quest_index_number = 0;
    private void Start()
    {
        GetQuetsObjects();
        UpdateTextt();
    }

    /// <summary>
    /// Re-reads the children on every call, so rows added to or removed from the hierarchy are
    /// picked up.
    /// </summary>
    public void GetQuetsObjects()
    {
        all_quests = new Transform[quest_panel_parent.childCount];
        for (int i = 0; i < quest_panel_parent.childCount; i++)
        {
            all_quests[i] = quest_panel_parent.GetChild(i);
        }
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so the first activation fills the panel twice. Later
    /// activations refresh it with the latest quest data.
    /// </summary>
    void OnEnable()
    {
        GetQuetsObjects();
        UpdateTextt();
    }

    /// <summary>
    /// Needs at least as many rows as there are quests in all three lists, or indexing all_quests
    /// throws; extra rows keep whatever they already show. Example: three tasks, two kills and one
    /// eat quest fill rows 1–6, with the kills on rows 4 and 5.
    /// </summary>
    public void UpdateTextt()
    {


        int i = 0;
        quest_index_number = 0;
        while (i < QuestManager.Instance.TaskObj.Count)
        {
            all_quests[quest_index_number].FindChild("MissionNumber").GetComponent<Text>().text = (quest_index_number + 1).ToString();
            all_quests[quest_index_number].FindChild("Discription").GetComponent<Text>().text = QuestManager.Instance.TaskObj[i].Detail;
            all_quests[quest_index_number].FindChild("Data").FindChild("Prize").GetComponent<Text>().text = QuestManager.Instance.TaskObj[i].Prize.ToString() + " XP";
            // A count drops below zero once more matches arrive than the quest needs, so negative
            // counts are shown as 0.
            if (QuestManager.Instance.TaskObj[i].Number < 0)
            {
                all_quests[quest_index_number].FindChild("Data").FindChild("Number").GetComponent<Text>().text = "0";

            }
            else
            {
                all_quests[quest_index_number].FindChild("Data").FindChild("Number").GetComponent<Text>().text = QuestManager.Instance.TaskObj[i].Number.ToString();
            }

            // Only a completed quest changes the row's colour and Check image; an incomplete quest
            // leaves both as they were.
            if (QuestManager.Instance.TaskObj[i].isQuestCompleted == true)
            {

                all_quests[quest_index_number].GetComponent<Image>().color = newcolor;
                all_quests[quest_index_number].FindChild("Check").GetComponent<Image>().enabled = true;

            }
            i++;
            quest_index_number++;
        }

        i = 0;
        while (i < QuestManager.Instance.KillObjects.Count)
        {
            all_quests[quest_index_number].FindChild("MissionNumber").GetComponent<Text>().text = (quest_index_number + 1).ToString();
            all_quests[quest_index_number].FindChild("Discription").GetComponent<Text>().text = QuestManager.Instance.KillObjects[i].Detail;
            all_quests[quest_index_number].FindChild("Data").FindChild("Prize").GetComponent<Text>().text = QuestManager.Instance.KillObjects[i].Prize.ToString() + " XP";
            if (QuestManager.Instance.KillObjects[i].killNumberOfObject < 0)
            {
                all_quests[quest_index_number].FindChild("Data").FindChild("Number").GetComponent<Text>().text = "0";

            }
            else
            {
                all_quests[quest_index_number].FindChild("Data").FindChild("Number").GetComponent<Text>().text = QuestManager.Instance.KillObjects[i].killNumberOfObject.ToString();
            }


            if (QuestManager.Instance.KillObjects[i].isQuestCompleted == true)
            {
                all_quests[quest_index_number].GetComponent<Image>().color = newcolor;
                all_quests[quest_index_number].FindChild("Check").GetComponent<Image>().enabled = true;
            }

            i++;
            quest_index_number++;
        }

        i = 0;
        while (i < QuestManager.Instance.EatObj.Count)
        {
            all_quests[quest_index_number].FindChild("MissionNumber").GetComponent<Text>().text = (quest_index_number + 1).ToString();
            all_quests[quest_index_number].FindChild("Discription").GetComponent<Text>().text = QuestManager.Instance.EatObj[i].Detail;
            all_quests[quest_index_number].FindChild("Data").FindChild("Prize").GetComponent<Text>().text = QuestManager.Instance.EatObj[i].Prize.ToString() + " XP";
            if (QuestManager.Instance.EatObj[i].EatNumber < 0)
            {
                all_quests[quest_index_number].FindChild("Data").FindChild("Number").GetComponent<Text>().text = "0";

            }
            else
            {
                all_quests[quest_index_number].FindChild("Data").FindChild("Number").GetComponent<Text>().text = QuestManager.Instance.EatObj[i].EatNumber.ToString();
            }


            if (QuestManager.Instance.EatObj[i].isQuestCompleted == true)
            {
                all_quests[quest_index_number].GetComponent<Image>().color = newcolor;
                all_quests[quest_index_number].FindChild("Check").GetComponent<Image>().enabled = true;
            }

            i++;
            quest_index_number++;
        }
    }
}
