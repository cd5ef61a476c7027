/*
 * Loads comma-separated text tables from Resources/Data into dictionaries of rows and reads player
 * and quest fields from them. InitPlayInfo and InitQuestInfo each load their table once into a
 * static field. Every getter indexes that field, so the matching Init must run first or the getter
 * throws NullReferenceException. LoadData keys each row by its first column and each cell by its
 * header name. The getters turn an int into that first-column key.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataTools
{
    private const string path = "Assets/Game/Resources/Data/";

    /// <summary>
    /// Null until InitPlayInfo runs; ReleaseData sets it back to null, so the next InitPlayInfo
    /// reloads the table.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataPlayerInfo = null;
    public static void InitPlayInfo()
    {
        if (dataPlayerInfo == null)
        {
            dataPlayerInfo = DataTools.LoadData(path, "PlayerInfo");
        }
    }
    public static Dictionary<string, Dictionary<string, string>> dataQuestInfo;
    public static void InitQuestInfo()
    {
        if (dataQuestInfo == null)
        {
            dataQuestInfo = DataTools.LoadData(path, "QuestInfo");
        }
    }
    public static void ReleaseData()
    {
        dataPlayerInfo = null;
    }

    public static Dictionary<string, Dictionary<string, string>> LoadData(string sPath, string sName)
    {
        // Maps each first-column value to its row; for example, header "ID,Name,Speed" with line
        // "1,Car,20" gives result["1"] = {ID:"1", Name:"Car", Speed:"20"}.
        Dictionary<string, Dictionary<string, string>> _result = new Dictionary<string, Dictionary<string, string>>();
        string filebuff = string.Empty;

        // Resources.Load returns null when the asset is absent, and the ToString call then throws.
        TextAsset textAsset = (TextAsset)Resources.Load("Data/" + sName, typeof(TextAsset));
        filebuff = textAsset.ToString();

        //the each line of file
        string[] lines = filebuff.Split('\n');
        string str;
        string[] head = null;

        Dictionary<string, string> row = null;
        for (int i = 0; i < lines.Length; i++)
        {
            str = lines[i];
            //filter empty and short lines
            if (str == null || str == string.Empty || str.Length < 3)
                continue;

            //do head
            if (i == 0)
            {
                int _len = str.Split(',').Length;
                head = new string[_len];

                for (int j = 0; j < _len; ++j)
                {
                    head[j] = str.Split(',')[j];
                }

            }
            else if(i >= 1)
            {
                int len = str.Split(',').Length;
                row = new Dictionary<string, string>();
                for (int j = 0; j < len; ++j)
                {
                    // A row with more fields than the header throws IndexOutOfRangeException; a
                    // shorter row simply lacks the trailing keys.
                    row.Add(head[j], str.Split(',')[j]);
                }
                // A repeated first-column value makes Dictionary.Add throw ArgumentException.
                _result.Add(str.Split(',')[0], row);
            }
        }
        return _result;
    }

    //获取玩家信息
    public static int GetPlayerListLength()
    {
        return dataPlayerInfo.Count;
    }
    public static int GetPlayerID(int index)
    {
        // The index is the first-column text, not a position; for example, 3 reads the row whose
        // first cell is "3", and an absent key throws KeyNotFoundException.
        return int.Parse(dataPlayerInfo[index.ToString()]["ID"]);
    }
    public static string GetPlayerPrice(int index)
    {
        return dataPlayerInfo[index.ToString()]["Price"];
    }
    public static string GetPlayerName(int index)
    {
        return dataPlayerInfo[index.ToString()]["Name"];
    }
    public static string GetPlayerSpeed(int index)
    {
        return dataPlayerInfo[index.ToString()]["Speed"];
    }
    public static string GetPlayerAcceleration(int index)
    {
        return dataPlayerInfo[index.ToString()]["Acceleration"];
    }
    public static string GetPlayerHandLing(int index)
    {
        return dataPlayerInfo[index.ToString()]["HandLing"];
    }
    public static string GetPlayerOil(int index)
    {
        return dataPlayerInfo[index.ToString()]["Oil"];
    }

    //获取任务信息
    public static int GetQuestListLength()
    {
        return dataQuestInfo.Count;
    }
    public static int GetQuestLenght(int index)
    {
        // Counts the cells in that row, which for a full row equals the header's column count.
        return dataQuestInfo[index.ToString()].Count;
    }
    public static int GetQuestNum(int index)
    {
        // The column name comes from the quest level; for example, level 2 reads column "Quest2"
        // and parses it as an int.
        return int.Parse(dataQuestInfo[index.ToString()]["Quest" + Saver.GetQuestLv(index)]);
    }
    public static string GetQuestName(int index)
    {
        return dataQuestInfo[index.ToString()]["Name"];
    }
    public static string GetQuestDesc1(int index)
    {
        return dataQuestInfo[index.ToString()]["Desc1"];
    }
    public static string GetQuestDesc2(int index)
    {
        return dataQuestInfo[index.ToString()]["Desc2"];
    }

}
