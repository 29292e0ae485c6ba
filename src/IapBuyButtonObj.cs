/*
 * Purchase button whose look depends on whether a PlayerPrefs key named by its in-app ID exists.
 * Each enable, and any external refreshButton call, re-reads that key. Bought shows SOLD with
 * rays, disables interaction and enables the shadow; not bought shows the price. Other code can
 * read the ID and bottle preference keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class IapBuyButtonObj : MonoBehaviour 
{
    [SerializeField] private string m_inAppIdBasis;
    [SerializeField] private string[] m_bottlePlayerPrefs;
    [Space]

    [SerializeField] private Text m_TextComponent;
    [SerializeField] private Shadow m_ShadowComponent;
    [SerializeField] private Image m_buttonBodyComponent;
    [SerializeField] private Button m_ButtonComponent;
    [SerializeField] private GameObject m_boughtRays;
    [Space]
    [SerializeField] private bool m_isBought;

    // Public Method
    public string inAppIdBasis
    {
        get
        {
            return m_inAppIdBasis;
        }
    }

    public string[] bottlePlayerPrefs
    {
        get 
        {
            return m_bottlePlayerPrefs;
        }
    }

    private void OnEnable()
    {
        refreshButton ();
    }

    public void refreshButton()
    {
        // Only the key's presence counts; its stored value is ignored.
        m_isBought = PlayerPrefs.HasKey (m_inAppIdBasis);
        m_TextComponent.text = (m_isBought) ? "SOLD" : "$5.00";
        m_TextComponent.color = (m_isBought) ? GameScene.instance.getHexColor ("ffc105") : Color.white;
        m_buttonBodyComponent.color = GameScene.instance.getHexColor (m_isBought ? "feea06" : "FFC000");
        m_boughtRays.SetActive (m_isBought);
        m_ButtonComponent.interactable = !m_isBought;
        m_ShadowComponent.enabled = m_isBought;
    }
}
