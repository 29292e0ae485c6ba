/*
 * Holds inspector-assigned references to a Text and a CanvasGroup for a description display.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RewardDescScript : MonoBehaviour {

    [SerializeField]
    Text m_DescText;

    [SerializeField]
    CanvasGroup m_CanvasGroup;


    public void InitiateGetBadgeTxt()
    {
    }


    IEnumerator FadeOutDesc()
    {
        yield return null;
    }




}
