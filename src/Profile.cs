/*
 * Stores progress in PlayerPrefs: maxLevel under "maxLevel" and stars per level under "stars" plus
 * the number, e.g. "stars3", both 0 when unset.
 */
using UnityEngine;

public class Profile
{
    public int maxLevel
    {
        get { return PlayerPrefs.GetInt("maxLevel", 0); }
        set { PlayerPrefs.SetInt("maxLevel", value); }
    }

    public int getStars(int level)
    {
        return PlayerPrefs.GetInt("stars" + level, 0);
    }

    public void setStars(int level, int stars)
    {
        PlayerPrefs.SetInt("stars" + level, stars);
    }
}
