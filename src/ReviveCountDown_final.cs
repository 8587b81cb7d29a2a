/*
 * Counts down the seconds until the player's dead car returns.
 */
using System.Collections;
using UnityEngine;

public class ReviveCountDown_final : MonoBehaviour
{
    public UILabel countLabel;

    /// <summary>
    /// A new call first stops any countdown still running, so two countdowns never write the label
    /// at once.
    /// </summary>
    public void StartShow(GameObject win, float time)
    {
        StopAllCoroutines();
        StartCoroutine(CountDown(time));
    }

    IEnumerator CountDown(float time)
    {
        float endTime = Time.time + time;
        while (Time.time < endTime)
        {
            // This rounds up, so 2.3 seconds left reads 3, and the label shows 1 until the last
            // instant.
            countLabel.text = Mathf.CeilToInt(endTime - Time.time).ToString();
            yield return null;
        }
        countLabel.text = "0";
    }
}
