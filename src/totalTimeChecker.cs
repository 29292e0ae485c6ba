/*
 * Counts real seconds of play into PlayerPrefs, one per tick and across sessions. It grants the
 * "specialBottle5" unlock once the total reaches 50×60×60×100 = 18,000,000. Once that key exists,
 * counting stops for good.
 */
using System.Collections;
using UnityEngine;

public class totalTimeChecker : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine("TotalGameplaySequence");
    }

    private IEnumerator TotalGameplaySequence()
    {
        string _specBottlePref = "specialBottle5";
        string _totalTimePref = "totalSecondsPlayed";
        if (PlayerPrefs.HasKey(_specBottlePref))
            yield break;

        while (true)
        {
            yield return new WaitForSecondsRealtime(1.0f);
            PlayerPrefs.SetInt(_totalTimePref, PlayerPrefs.GetInt(_totalTimePref) + 1);

            if (PlayerPrefs.GetInt(_totalTimePref) >= 50 * 60 * 60 * 100)
            {
                PlayerPrefs.SetInt(_specBottlePref, 1);
                yield break;
            }
        }
    }
}
