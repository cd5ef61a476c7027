/*
 * Describes one grid tile by its coordinates, a flag for whether it can hold something and an
 * untyped payload, plus event arguments that carry the clicked tile and the mouse button.
 */
using System;

public class E_Tile
{    
    public int X;
    public int Y;    
    public bool CanHold;    
    public object Data;

    public E_Tile(int x, int y)
    {
        X = x;
        Y = y;
    }

    public override string ToString ()
    {
        return string.Format ("[X:{0}, Y:{1}, CanHold:{2}]", X, Y, CanHold);
    }
}
#region Event
public class TileClickEventArgs : EventArgs
{
    public int MouseButton;
    public E_Tile Tile;
    public TileClickEventArgs(int mouseButton, E_Tile tile)
    {
        MouseButton = mouseButton;
        Tile = tile;
    }
}
#endregion
