/*
 * Looks up display text by key in the "localization" resource of key=value lines, parsed once on
 * first call; values are trimmed, keys are not, and an unknown key throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class Localization
{
    private static Dictionary<string, string> texts;

    public static string getText(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("localization").text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                    texts[line.Substring(0, i)] = line.Substring(i + 1).Trim();
            }
        }
        return texts[key];
    }
}
