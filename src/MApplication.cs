/*
 * Lazily created shared instance holding game-wide state: view rectangles, the current level,
 * saved progress and the pause flag. Setting pause sets Time.timeScale to 0 or 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class MApplication
{
    private static MApplication _instance;
    public static MApplication instance
    {
        get
        {
            if (_instance == null)
                _instance = new MApplication();
            return _instance;
        }
    }

    public Rect worldViewArea;
    public Rect Arena;
    public Rect CameraRect;
    public int currentLevel;
    public int CurrentBack;
    public float scaleFactor = 1;
    public Profile profile = new Profile();

    private List<LevelInfo> levels;

    private bool _pause;
    public bool pause
    {
        get { return _pause; }
        set
        {
            _pause = value;
            Time.timeScale = _pause ? 0 : 1;
        }
    }

    public bool hasBanner { get { return MBanner.height > 0; } }

    public LevelInfo currentLevelInfo
    {
        get
        {
            if (levels == null)
            {
                levels = new List<LevelInfo>();
                // Read once from the "levels" resource, one level per non-blank line; currentLevel
                // counts from 0, so 0 is the first such line and an out-of-range value throws.
                foreach (string line in Resources.Load<TextAsset>("levels").text.Split('\n'))
                    if (line.Trim() != "")
                        levels.Add(new LevelInfo(line));
            }
            return levels[currentLevel];
        }
    }
}
