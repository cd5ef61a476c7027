/*
 * Holds the shapes of level data and the folders for level and map files. An E_Level carries its
 * image and road names, a starting score, holder and path cells as E_Point grid coordinates, and
 * monster waves as E_Round id and count pairs.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LevelConsts
{
    public static readonly string LevelDir = Application.dataPath + "\\Game\\Res\\Levels";
    public static readonly string MapDir = Application.dataPath + "\\Game\\Res\\Maps";
}

public class E_Level
{
    public string Name;
    public string CardImage;
    public string Background;
    public string Road;

    public int InitScore;
    public List<E_Point> Holders = new List<E_Point>();
    public List<E_Point> Path = new List<E_Point>();
    public List<E_Round> Rounds = new List<E_Round>(); 
}



public class E_Point
{
    public int X;
    public int Y;
    public E_Point(int x, int y)
    {
        this.X = x;
        this.Y = y;
    }
}

public class E_Round
{
    public int MonsterID;
    public int Count;
    public E_Round(int id, int count)
    {
        MonsterID = id;
        Count = count;
    }
}
