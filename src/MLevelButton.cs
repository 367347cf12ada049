/*
 * A button with star sprites: SetStars(2) shows the first two of three and hides the rest.
 */
using UnityEngine;

public class MLevelButton : MButton
{
    public SpriteRenderer[] stars;

    public void SetStars(int count)
    {
        for (int i = 0; i < stars.Length; i++)
            stars[i].enabled = i < count;
    }
}
