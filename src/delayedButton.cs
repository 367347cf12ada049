/*
 * PushTheButton disables the MButton for delay seconds of game time; Update counts Time.deltaTime
 * down and re-enables it, so a pause with timeScale 0 halts the countdown.
 */
using UnityEngine;

public class delayedButton : MonoBehaviour
{
    public float delay = 5;
    private float timeleft;

    public void PushTheButton()
    {
        GetComponent<MButton>().enable = false;
        timeleft = delay;
    }

    void Update()
    {
        if (timeleft <= 0) return;
        timeleft -= Time.deltaTime;
        if (timeleft <= 0)
            GetComponent<MButton>().enable = true;
    }
}
