/*
 * A singleton that, on Awake, loads the player and quest tables through DataTools. It then
 * converts the player rows into typed PlayerInfo records keyed by their ID column. The row read
 * last is held apart as a lock entry with id -1 rather than stored in the map.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticData : Singleton<StaticData>
{
    private PlayerInfo m_playerLock;
    private Dictionary<int, PlayerInfo> m_playerInfo = new Dictionary<int, PlayerInfo>();
    private Dictionary<int, BuildingInfo> m_buildingInfo = new Dictionary<int, BuildingInfo>();

     protected override void Awake()
    {
        // The tables load before the conversion, which reads the player table through DataTools'
        // static field.
        base.Awake();
        DataTools.InitPlayInfo();
        DataTools.InitQuestInfo();
        InitPlayerInfo();
        InitBuildingInfo();
    }
    private void InitPlayerInfo()
    {
        int listLength = DataTools.GetPlayerListLength();
        // Reads keys "1" through listLength. For example, 5 data rows put keys 1-4 into the map
        // and key 5 into the lock entry; key "0" is never read, and any missing key throws
        // KeyNotFoundException.
        for (int i = 0; i <= listLength; i++)
        {
            //0为title行，不需读取
            if (i == 0)
                continue;
            else if(i == listLength)
            {
                // The lock entry gets id -1 and no price, and it is kept outside m_playerInfo.
                m_playerLock = new PlayerInfo()
                {
                    id = -1,
                    name = DataTools.GetPlayerName(i),
                    speed = float.Parse(DataTools.GetPlayerSpeed(i)),
                    acceleration = float.Parse(DataTools.GetPlayerAcceleration(i)),
                    handLing = float.Parse(DataTools.GetPlayerHandLing(i)),
                    oil = float.Parse(DataTools.GetPlayerOil(i))
                };
                continue;
            }
            int id = DataTools.GetPlayerID(i);
            string name = DataTools.GetPlayerName(i);
            string price = DataTools.GetPlayerPrice(i);
            string speed = DataTools.GetPlayerSpeed(i);
            string acceleration = DataTools.GetPlayerAcceleration(i);
            string handLing = DataTools.GetPlayerHandLing(i);
            string oil = DataTools.GetPlayerOil(i);
            // Keyed by the ID column, not by the loop index; a repeated ID makes Add throw
            // ArgumentException.
            m_playerInfo.Add(id, new PlayerInfo()
            {
                id = id,
                name = name,
                price = price,
                speed = float.Parse(speed),
                acceleration = float.Parse(acceleration),
                handLing = float.Parse(handLing),
                oil = float.Parse(oil)
            });
        }
        Debug.Log(listLength + " PlayerInfo Loaded");
    }
    public PlayerInfo GetPlayerLock()
    {
        return m_playerLock;
    }
    /// <summary>
    /// Returns the live dictionary itself; Player indexes it by 1-based car id.
    /// </summary>
    public Dictionary<int,PlayerInfo> PlayerInfo
    {
        get { return m_playerInfo; }
    }
    private void InitBuildingInfo()
    {
    }
    public Dictionary<int, BuildingInfo> BuildingInfo
    {
        get { return m_buildingInfo; }
    }
}
