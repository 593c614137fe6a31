/*
 * Runs dialogue. Each call to Talk shows the next line for an object id plus the quest manager's
 * talk offset, and closes the talk when the lines run out. NPC lines end in ':' and a portrait
 * number that selects a sprite from portraitData. Action starts or advances a talk for a scanned
 * object and shows or hides the panel from isAction, which Talk clears at the end of a talk. That
 * end also resets talkIndex and reports the id to the quest manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalkManager : MonoBehaviour
{
    /// <summary>
    /// Lines per key, where a key is an object id plus a quest talk offset.
    /// </summary>
    Dictionary<int,string[]> talkData;
    Dictionary<int, Sprite> portraitData;

    public Sprite[] portraitArr;
    public Text talkText;
    public GameObject scanObject;
    public GameObject talkPanel;
    public Image portraitImg;
    public bool isAction;
    /// <summary>
    /// Position of the next line in the current talk; kept between calls and reset to 0 when a talk
    /// ends.
    /// </summary>
    public int talkIndex;

    public QuestManager questManager;


    void Awake()
    {
        talkData = new Dictionary<int, string[]>();
        portraitData = new Dictionary<int, Sprite>();
        // Filled in Awake so lookups work from Start on; portraitArr must hold at least four
        // sprites.
        GenerateData();
    }

    void Start()
    {
        Debug.Log(questManager.CheckQuest());
    }

    void GenerateData()
    {
        talkData.Add(1000, new string[] { "안녕하세요:0" , "오늘도 좋은하루입니다:1"});
        talkData.Add(100, new string[] { "누군가의 방패이다" });
        talkData.Add(5000, new string[] { "평범한 물뿌리개이다" });
        talkData.Add(1010,new string[] { "평안하신지요:0" , "혹시 시간이 되신다면 도와주지않으시겠습니까:0" , "이곳에 있는 불량배들좀 회개을 부탁드립니다:1"});
        talkData.Add(1011, new string[] { "감사합니다:0" });
        
        talkData.Add(1012, new string[] { "오늘도 좋은하루입니다:0", "혹시 시간이 되신다면 도와주지않으시겠습니까:0", "물뿌리개를 어디다 두고왔나봐요..:0","가시는길에 물뿌리개를 찾아주시면 감사하겠습니다.:1" });

        talkData.Add(1020, new string[] { "대체 어디로갔지..:2" });
        talkData.Add(5021, new string[] { "물뿌리개를 찾았다" });
        talkData.Add(1022, new string[] { "앗, 정말 감사합니다:0" });

        // Portrait keys are the NPC id plus the number after the colon, for example 1000 + 2 gives
        // 1002.
        portraitData.Add(1000 + 0, portraitArr[0]);
        portraitData.Add(1000 + 1, portraitArr[1]);
        portraitData.Add(1000 + 2, portraitArr[2]);
        portraitData.Add(1000 + 3, portraitArr[3]);
    }

    public string GetTalk(int id, int talkIndex)
    {

        // Fallback for an id with no lines: first try it with the last digit cleared (1012 ->
        // 1010), then with the last two digits cleared (1012 -> 1000). An id with neither has no
        // lines, which ends the talk.
        if (!talkData.ContainsKey(id))
        {
            // A missing id that already ends in 00 has nothing left to fall back to.
            if (id % 100 == 0)
            {
                return null;
            }
            if (!talkData.ContainsKey(id - id % 10)) 
            {
                return GetTalk(id-id%100, talkIndex); // 퀘스트 첫 대사 없을 때
            }
            else 
            {
                return GetTalk(id - id % 10, talkIndex); // 해당 퀘스트 진행 순서 대사 없을때
            }
        }
        // Asking for the line just past the last returns null, which Talk takes as the end of the
        // talk.
        if(talkIndex == talkData[id].Length)
        {
            return null;
        }
        else
        {
            return talkData[id][talkIndex];
        }
       
    }

    public Sprite GetPortrait(int id, int portraitIndex)
    {
        return portraitData[id + portraitIndex];
    }

    public void Talk(int id , bool isNpc)
    {
        // Example: NPC 1000 with a quest offset of 10 reads its lines from key 1010.
        int questTalkIndex = questManager.GetQuestTalkIndex(id);
        string talkLine = GetTalk(id + questTalkIndex, talkIndex);


        //End Talk
        if(talkLine == null)
        {
            isAction = false;
            talkIndex = 0;
            questManager.CheckQuest(id);
            return;
        }

        if (isNpc)
        {
            talkText.text = talkLine.Split(':')[0];
            // The portrait uses the plain id without the quest offset; every NPC line must contain
            // ':' followed by an integer.
            portraitImg.sprite = GetPortrait(id, int.Parse(talkLine.Split(':')[1]));
            portraitImg.color = new Color(1, 1, 1, 1);
        }
        else
        {
            talkText.text = talkLine;
            // Non-NPC lines are shown whole, and the portrait is hidden by making it fully
            // transparent.
            portraitImg.color = new Color(1, 1, 1, 0);


        }

        isAction = true;
        // The next call shows the next line; the ending branch above sets this back to 0.
        talkIndex++;
    }

    public void Action(GameObject scanObj)
    {
        
        isAction = true;
        scanObject = scanObj;
        ObjData objData = scanObj.GetComponent<ObjData>();
        Talk(objData.id, objData.isNpc);

        // Hides the panel when Talk has just ended the dialogue, because isAction is false at that
        // point.
        talkPanel.SetActive(isAction);
    }


}
