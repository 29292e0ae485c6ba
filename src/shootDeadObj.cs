/*
 * Plays a knocked-out target's fall. Each enable pulses its scale, flings it sideways and upward
 * with spin, and switches it off once it drops below the screen. A caller can mirror its mesh to
 * face a side.
 */
using UnityEngine;

public class shootDeadObj : MonoBehaviour
{
    [SerializeField]
    private Rigidbody2D m_rigidBody;
    [SerializeField]
    private Transform m_MeshTransform;

    private float m_normalScale = 20.45702f;

    private void OnEnable()
    {
        LeanTween.cancel(gameObject);
        float _setSize = m_normalScale + 10;
        LeanTween.scale(gameObject, new Vector3(_setSize, _setSize, _setSize), 0.5f).setRepeat(2).setLoopPingPong();
        // Random.Range(0, 100) gives 51–99 for a left push (49 in 100) and otherwise a right push.
        m_rigidBody.AddForce(new Vector2(85f * (Random.Range(0, 100) > 50f ? -1 : 1), 185f), ForceMode2D.Impulse);
        m_rigidBody.AddTorque(-950f);
    }

    public void catchXScale(float _getScale)
    {
        Vector3 _set = m_MeshTransform.transform.localScale;
        // Keeps the width's size but takes its sign from the argument; zero counts as positive.
        _set.x = Mathf.Abs(_set.x) * ((_getScale < 0) ? -1 : 1);
        m_MeshTransform.transform.localScale = _set;
    }

    // Update is called once per frame
    private void Update()
    {
        if (transform.position.y < -16f)
            gameObject.SetActive(false);
    }
}
