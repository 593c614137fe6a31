/*
 * Stores quests keyed by ids in steps of 10, each with the ordered NPC ids to talk to.
 * CheckQuest(id) advances questActionIndex when id matches the next expected NPC, toggles
 * questObject[0] for that step, and moves to the next quest once every NPC is visited. It then
 * returns the current quest name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public class QuestData
{
    public string questName;
    public int[] npcId;

    public QuestData(string name, int[] npc)
    {
        questName = name;
        npcId = npc;
    }
}

public class QuestManager : MonoBehaviour
{
    Dictionary<int, QuestData> questList;
    public int questId;
    public int questActionIndex;
    public GameObject[] questObject;
    
    void Awake()
    {
        questList = new Dictionary<int, QuestData>();
        GenerateData();
    }


    void GenerateData()
    {
        // Quest 10 needs NPC 1000 three times in a row.
        questList.Add(10, new QuestData("마을 청소", new int[] { 1000, 1000, 1000 }));
        questList.Add(20, new QuestData("분실물찾기", new int[] { 1000, 5000, 1000 }));

        // new int[1] holds a single 0, so quest 30 advances only on id 0.
        questList.Add(30, new QuestData("clearr", new int[1]));
    }

    public int GetQuestTalkIndex(int id)
    {

        // For example, questId 20 at step 1 gives 21; the id argument does not affect the result.
        return questId + questActionIndex;
    }

    public string CheckQuest(int id)
    {
        // questId must be a key of questList, because the dictionary indexer throws for a missing
        // key.
        if(id == questList[questId].npcId[questActionIndex])
        {
            questActionIndex++;
        }
        // This runs before the completion check, so it sees the step just reached inside the old
        // quest.
        ControlObject();

        if(questActionIndex == questList[questId].npcId.Length)
        {
            NextQuest();
        }


        // After NextQuest this is already the following quest's name.
        return questList[questId].questName;
    }
    public string CheckQuest()
    {
        return questList[questId].questName;
    }
    public void NextQuest()
    {
        questId += 10;
        questActionIndex = 0;
    }
    void ControlObject()
    {
        switch (questId)
        {
            // In quest 10 the object is hidden after the first talk and shown again after the
            // second.
            case 10:
                
                if(questActionIndex == 1)
                {
                    questObject[0].SetActive(false);
                }
                if (questActionIndex == 2)
                {
                    questObject[0].SetActive(true);
                }
                break;
            // In quest 20 the object is shown at step 0 and hidden once step 2 is reached, after
            // NPC 5000.
            case 20:
                if(questActionIndex == 0)
                {
                    questObject[0].SetActive(true);

                }
                if (questActionIndex == 2)
                {
                    questObject[0].SetActive(false);
                }
                break;

        }
    }
}
