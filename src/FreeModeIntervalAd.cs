/*
 * In free mode, calls GBNHZshow.Instance.Show with "freeInterval" each time 150 seconds pass; in
 * mission mode it removes itself at Start.
 */
using UnityEngine;

public class FreeModeIntervalAd : MonoBehaviour
{
    float timerCounter;
    float interval = 150;

    void Start()
    {
        if (JetFighter.GameManager.instance.isMissionMode)
            Destroy(this);
        timerCounter = Time.time;
    }

    void Update()
    {
        if (Time.time > timerCounter + interval)
        {
            GBNHZshow.Instance.Show("freeInterval");
            timerCounter = Time.time;
        }
    }
}
