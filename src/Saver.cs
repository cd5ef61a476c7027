/*
 * Stores the game's persistent values in PlayerPrefs: high score, coins, role ownership and
 * selection, lifetime counters, a saved clock time and quest progress. Three quest slots are
 * mirrored in the static quest123 array, read from keys Quest1 to Quest3 when the class is first
 * used. SelectQuest fills an empty slot with an unused quest id, and SetQuestLv raises a quest's
 * level and empties its slot. Each quest also has an active flag under Quest_ and an optional
 * start timestamp under TimerQuest_.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class Saver
{

    /// <summary>
    /// A slot value of 0 means empty, and ids from 1 upward name quests; each write updates both
    /// this array and the matching PlayerPrefs key so they stay in step.
    /// </summary>
    private static int[] quest123 = new int[3]{ PlayerPrefs.GetInt("Quest1", 0) ,
    PlayerPrefs.GetInt("Quest2",0),
    PlayerPrefs.GetInt("Quest3",0)};

    public static int GetProgress()
    {
        return 0;
    }

    public static void SetProgress(int index)
    {

    }

    public static int GetHiScore()
    {
        return PlayerPrefs.GetInt("S_HiScore", 0);
    }

    public static void SetHiScore(int num)
    {
        PlayerPrefs.SetInt("S_HiScore", num);
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("S_Coins", 0);
    }

    private static int GetBoolQuestID(int index)
    {
        return PlayerPrefs.GetInt("Quest_" + index, 0);
    }

    private static void SetBoolQuestID(int index,int i)
    {
        PlayerPrefs.SetInt("Quest_" + index, i);
    }

    /// <summary>
    /// id is the slot number from 1 to 3, and other values index outside quest123 and throw. Only
    /// an empty slot is filled; an occupied slot is left unchanged.
    /// </summary>
    public static void SelectQuest(int id)
    {
        if(quest123[id -1] == 0)
        {
            List<int> freeIds = new List<int>();
            // Candidate quest ids run from 1 to GetQuestListLength() - 1, so 0 is never chosen.
            for(int i =1;i<DataTools.GetQuestListLength();i++)
            {
                int otherSlots = 0;
                for(int j =0 ;j < quest123.Length;j++)
                {
                    if(i!=quest123[j])
                    {
                        otherSlots++;
                    }
                }
                // otherSlots reaches 3 only when no slot holds i.
                if(otherSlots == quest123.Length)
                {
                    freeIds.Add(i);
                }
            }
            // Needs at least one free id; with none, freeIds[0] throws
            // ArgumentOutOfRangeException.
            int newId = UnityEngine.Random.Range(0,freeIds.Count);
            // With int bounds Count is excluded, so the draw is an index into freeIds: if ids 2, 5
            // and 7 are free, an index of 1 picks quest 5.
            newId = freeIds[newId];
            SetBoolQuestID(newId, 1);
            freeIds.Clear();
            freeIds = null;
            quest123[id - 1] = newId;
            PlayerPrefs.SetInt("Quest" + id, newId);
        }
    }

    public static int GetQuest1ID()
    {
        return quest123[0];
    }

    public static int GetQuest2ID()
    {
        return quest123[1];
    }

    public static int GetQuest3ID()
    {
        return quest123[2];
    }

    public static int GetQuestLv(int id)
    {
        return PlayerPrefs.GetInt("QuestLv_"+id,1);
    }

    /// <summary>
    /// The level starts at 1 and stops rising at the quest's last QuestN column. Only the first slot
    /// holding id is emptied, so the next SelectQuest for that slot picks a new quest.
    /// </summary>
    public static void SetQuestLv(int id)
    {
        // Example: a quest at level 2 rises to 3 only if its data row has a "Quest3" key, and the
        // slot is cleared below either way.
        if(DataTools.dataQuestInfo[id.ToString()].ContainsKey("Quest" + (GetQuestLv(id) + 1)))
        {
            PlayerPrefs.SetInt("QuestLv_" + id, PlayerPrefs.GetInt("QuestLv_" + id, 1) + 1);
        }
        if(GetQuest1ID() == id)
        {
            quest123[0] = 0;
            PlayerPrefs.SetInt("Quest1", 0);
        }
        else if(GetQuest2ID() == id)
        {
            quest123[1] = 0;
            PlayerPrefs.SetInt("Quest2", 0);
        }
        else if(GetQuest3ID() == id)
        {
            quest123[2] = 0;
            PlayerPrefs.SetInt("Quest3", 0);
        }
        // The active flag is cleared even when no slot held id.
        SetBoolQuestID(id, 0);
    }

    public static int GetTouch()
    {
        return PlayerPrefs.GetInt("Game_Touch",0);
    }
    public static void SetTouch(int num)
    {
        PlayerPrefs.SetInt("Game_Touch", num);
    }

    public static int GetCross()
    {
        return PlayerPrefs.GetInt("Game_Cross", 0);
    }
    public static void SetCross(int num)
    {
        PlayerPrefs.SetInt("Game_Cross", num);
    }

    public static int GetCollect()
    {
        return PlayerPrefs.GetInt("Game_Collect", 0);
    }

    public static void SetCollect(int num)
    {
        PlayerPrefs.SetInt("Game_Collect", num);
    }

    public static int GetComplete()
    {
        return PlayerPrefs.GetInt("Game_Complete", 0);
    }
    public static void SetComplete(int num)
    {
        PlayerPrefs.SetInt("Game_Complete", num);
    }

    public static int GetDestroy()
    {
        return PlayerPrefs.GetInt("Game_Destroy", 0);
    }

    public static void SetDestroy(int num)
    {
        PlayerPrefs.SetInt("Game_Destroy", num);
    }

    public static void SetCoin(int num)
    {
        PlayerPrefs.SetInt("S_Coins", num);
    }

    public static int GetRole()
    {
        return PlayerPrefs.GetInt("S_Role", 1);
    }

    public static void SetRole(int num)
    {
        PlayerPrefs.SetInt("S_Role", num);
    }

    public static bool GetRoleOwn(int id,string name)
    {
        // Role 1 counts as owned without any stored key.
        if (id == 1)
        {
            return true;
        }
        // The key combines id and name, so the same id under another name reads as not owned.
        if (PlayerPrefs.GetInt("Role_"+id.ToString()+"_"+name,0) == 0)
            return false;
        else
            return true;
    }

    public static void SetRoleOwn(int id,string name)
    {
        PlayerPrefs.SetInt("Role_" + id.ToString() + "_" + name, 1);
    }

    public static bool GetOwnAllRoles()
    {
        if (PlayerPrefs.GetInt("S_OwnAllRoles", 0) == 0)
            return false;
        else
            return true;
    }

    public static void SetOwnAllRole()
    {
        PlayerPrefs.SetInt("S_OwnAllRoles", 1);
    }

    public static void SetTimer()
    {
        // Only the day of the month, hour, minute and second are saved; GetTimer reads them back
        // one at a time.
        PlayerPrefs.SetInt("Timer_D", DateTime.Now.Day);
        PlayerPrefs.SetInt("Timer_H", DateTime.Now.Hour);
        PlayerPrefs.SetInt("Timer_M", DateTime.Now.Minute);
        PlayerPrefs.SetInt("Timer_S", DateTime.Now.Second );
    }

    public static int GetTimer(string timeType)
    {
        switch (timeType)
        {
            case "D": return PlayerPrefs.GetInt("Timer_D");
            case "H": return PlayerPrefs.GetInt("Timer_H");
            case "M":return PlayerPrefs.GetInt("Timer_M");
            case "S":return PlayerPrefs.GetInt("Timer_S");
            // Any type other than D, H, M or S gives -1, and an unsaved part gives 0 because
            // GetInt defaults to 0.
            default: return -1;
        }
    }

    public static void SetTimerQuest(int questID, int i=0)
    {
        // The default i of 0 stamps the quest with the current Unix time in seconds; any other
        // value sets it to 0, the same value GetTimerQuest returns when nothing is stored.
        if (i == 0)
        {
            PlayerPrefs.SetInt("TimerQuest_" + questID, GetNowTime());
        }
        else
        {
            PlayerPrefs.SetInt("TimerQuest_" + questID, 0);
        }
    }

    public static int GetTimerQuest(int questID)
    {
        return PlayerPrefs.GetInt("TimerQuest_" + questID, 0);
    }


    /// <summary>
    /// 获取当前的时间戳
    /// </summary>
    /// <returns></returns>
    public static int GetNowTime()
    {
        // int.Parse throws OverflowException once the seconds count exceeds int.MaxValue.
        return int.Parse(GetTimeStamp());
    }

    /// <summary>
    /// 获取时间戳10位
    /// </summary>
    /// <returns></returns>
    public static string GetTimeStamp()
    {
        // Seconds since the Unix epoch in UTC, rounded to a whole number by Convert.ToInt64.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }

}
