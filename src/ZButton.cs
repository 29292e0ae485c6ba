/*
 * Forwards presses to the ZGameScene on the root transform: pointer down calls OnButtonDown and
 * plays m_audioSFX if set, while the Button's click calls OnButtonUp.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(EventTrigger))]
[ExecuteInEditMode]
public class ZButton : MonoBehaviour, IPointerDownHandler
{
    public AudioClip m_audioSFX;
    private ZGameScene m_buttonRootScene;
    // Start is called before the first frame update
    void Start()
    {
        // Looked up once in Start, so the root must already carry ZGameScene.
        m_buttonRootScene = transform.root.GetComponent<ZGameScene>();
        GetComponent<Button>().onClick.AddListener(() => { m_buttonRootScene.OnButtonUp(this); });
    }

    // this event happens on mouse down to avoid multiple button pressed by 1 mouse down
    public void OnPointerDown(PointerEventData data)
    {
        m_buttonRootScene.OnButtonDown(this);
        if (m_audioSFX != null)
        {
            ZAudioMgr.Instance.PlaySFX(m_audioSFX);
        }
    }
}
