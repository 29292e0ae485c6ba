/*
 * Spins this object around z while keeping its child platforms upright, and picks the platform the
 * bottle must reach next. BottleLanded hides all platforms, then shows the one just landed on,
 * tagged "Die", and one other as the target. MoveVertical adds or removes an up-and-down bob, and
 * UpdateRotSpeed speeds up the spin from level 9.
 */
using UnityEngine;


public class FidgetSpinnerPlatform : MonoBehaviour
{
    private float m_rotationSpeed;
    private float m_normalSpeed = 9.5f;

    [SerializeField]
    private Transform[] m_Platforms;

    bool m_isMoveVertical;

    string m_currentPlatform = null;
    private GameObject m_targetPlatform;

    void Start()
    {
        m_rotationSpeed = m_normalSpeed;
        BottleLanded("Shelf1");
    }

    void Update()
    {

        foreach (Transform m_objPlatform in m_Platforms)
        {
            rotateObj(m_objPlatform);
        }

        transform.localEulerAngles += new Vector3(0.0f, 0.0f, m_rotationSpeed * Time.deltaTime);
    }

    public void UpdateRotSpeed(float p_level)
    {
        if (p_level < 9)
            return;

        // From level 9 on, each call adds 10 to the speed; only MoveVertical(false) resets it to
        // 9.5.
        m_rotationSpeed+= 10;
    }

    public Transform[] Platforms
    {
        get
        {
            return m_Platforms;
        }
    }

    public string GetCurrentPlatformName()
    {
        return m_currentPlatform;
    }

    public GameObject targetPlatform
    {
        get
        {
            return m_targetPlatform;
        }
        set
        {
            m_targetPlatform = value;
        }
    }


    /// <summary>
    /// The first child is shown only on an enabled platform that is not the one being stood on.
    /// </summary>
    void EnablePlatform(int _getIndex, bool _enable, bool _isStanding = false)
    {
        //enable platform
        m_Platforms[_getIndex].gameObject.SetActive(_enable);

        //enable standing
        m_Platforms[_getIndex].GetChild(0).transform.gameObject.SetActive((_isStanding) ? false : _enable);
    }

    public void BottleLanded(string p_currentPlatformName)
    {
        m_currentPlatform = p_currentPlatformName;
        int targetIndex = 0;
        // Random.Range(0, 100) yields 0 to 99, so only values 51 to 99 pick the lower choice: 49
        // chances in 100.
        bool pickLower = (Random.Range(0, 100) > 50) ? true : false;

        foreach (Transform m_objPlatform in m_Platforms)
        {
            // Clears all tags so that only the current platform below carries "Die".
            m_objPlatform.gameObject.tag = "Untagged";
            m_objPlatform.gameObject.SetActive(false);
        }

        // The target is one of the other two platforms; from "Shelf2" it is index 0 or 2. An
        // unknown name matches no case, so only platform 0 is shown, with its child, as the
        // target.
        switch (p_currentPlatformName)
        {
            case "Shelf1":
                targetIndex = (pickLower) ? 1 : 2;
                EnablePlatform(0, true, true);
                m_Platforms[0].tag = "Die";
                break;
            case "Shelf2":
                targetIndex = (pickLower) ? 0 : 2;
                EnablePlatform(1, true, true);
                m_Platforms[1].tag = "Die";
                break;
            case "Shelf3":
                targetIndex = (pickLower) ? 0 : 1;
                EnablePlatform(2, true, true);
                m_Platforms[2].tag = "Die";
                break;
        }

        EnablePlatform(targetIndex, true);
        m_targetPlatform = m_Platforms[targetIndex].gameObject;
    }

    public void MoveVertical(bool p_isMoveVertical)
    {
        if (p_isMoveVertical == false)
        {
            m_rotationSpeed = m_normalSpeed;
            m_isMoveVertical = false;
            LeanTween.cancel(gameObject);
            BottleLanded("Shelf1");
            return;
        }


        // A second true call is ignored, so the ping-pong tween is not stacked.
        if (m_isMoveVertical == true)
            return;


        LeanTween.moveLocalY(gameObject, transform.localPosition.y + 10.0f, 2f).setLoopPingPong();
        m_isMoveVertical = p_isMoveVertical;
    }

    public void NormalizePosition()
    {
        transform.localPosition = new Vector3(1.7f, 0.56f, 0.0f);
    }


    public void rotateObj(Transform _obj)
    {
        // The offset reduces to (0, 0, 1), so Atan2(0, 0) gives 0. Each platform's world rotation
        // is therefore reset to identity every frame while the parent spins.
        Vector3 targetDir = _obj.localPosition + new Vector3(0, 0, 1.0f) - _obj.localPosition;
        float angle = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;
        _obj.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
