/*
 * Parses one space-separated item: the character type, then max speed, strength and armor as
 * invariant-culture floats, e.g. "player 3 1.5 2".
 */
using System.Globalization;

public class ItemInfo
{
    public string chartype;
    public float maxSpeed;
    public float strenght;
    public float armor;

    public ItemInfo(string item)
    {
        string[] values = item.Trim().Split(' ');
        chartype = values[0];
        maxSpeed = float.Parse(values[1], CultureInfo.InvariantCulture);
        strenght = float.Parse(values[2], CultureInfo.InvariantCulture);
        armor = float.Parse(values[3], CultureInfo.InvariantCulture);
    }
}
