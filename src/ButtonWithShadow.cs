/*
 * Gives a button its own material copy. Each frame, while the pointer is pressing over this
 * object, it turns the Shadow off and sets the material's IsDown float to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#pragma warning disable 0618

[RequireComponent (typeof(Shadow))]
[RequireComponent (typeof(Button))]
public class ButtonWithShadow : MonoBehaviour
{
    [SerializeField] private Image m_ImageComponent;
    [SerializeField] private Shadow m_shadowComponent;

    private Material m_buttonMat;

    private void Reset()
    {
    }

    private void Start ()
    {
		// Copying keeps IsDown changes local to this button rather than shared by every image
		// using the material; OnDestroy frees the copy.
		m_buttonMat = new Material(m_ImageComponent.material);
		m_ImageComponent.material = m_buttonMat;
    }

    private void OnDestroy ()
    {
		Destroy(m_buttonMat);
    }

    private bool detectIfHold
    {
        get
        {
            bool holding = false;

            // Any exception, such as the current input module not being the custom one or no
            // current event system, is caught and reads as not held.
            try 
            {
                CustomStandaloneInputModule inputModule = (CustomStandaloneInputModule) EventSystem.current.currentInputModule;

                PointerEventData pointerData = inputModule.GetPointerData();

                // Counts as held only when this GameObject is both the pressed and the hovered
                // object, so dragging off the button restores the normal look.
                holding = pointerData.pointerPress == gameObject && pointerData.pointerEnter == gameObject;
            } catch {

            }

            return holding;
        }
    }

    void Update ()
    {
        m_shadowComponent.enabled = !detectIfHold;
        m_buttonMat.SetFloat("IsDown", detectIfHold ? 1 : 0);
    }
}
