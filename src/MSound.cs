/*
 * Plays and stops the AudioSource on the same object, which must be present.
 */
using UnityEngine;

public class MSound : MonoBehaviour
{
    public void play()
    {
        audio.Play();
    }

    public void stop()
    {
        audio.Stop();
    }
}
