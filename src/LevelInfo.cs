/*
 * Parses a level line of ';'-separated items, e.g. "player 3 1 1;enemy 2 1 1" gives two items and
 * ais 1.
 */
using System.Collections.Generic;

public class LevelInfo
{
    public int ais;
    public List<ItemInfo> items = new List<ItemInfo>();

    public LevelInfo(string line)
    {
        foreach (string item in line.Split(';'))
        {
            ItemInfo info = new ItemInfo(item);
            items.Add(info);
            if (info.chartype != "player")
                ais++;
        }
    }
}
