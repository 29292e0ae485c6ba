/*
 * Animates one coin. StartCoin shrinks it and cancels its tweens, MoveCoin flies it to a target
 * while pulsing its scale, and DisableCoin hides it and tells GameScene to animate the coin
 * counter.
 */
using UnityEngine;

public class CoinParticle : MonoBehaviour
{
    private Vector3 m_targetPos;

    [SerializeField]
    private TrailRenderer m_TrailRenderer;

    public void StartCoin()
    {
        float scaleAmount = 0.2f;

        transform.localScale = new Vector3(scaleAmount, scaleAmount, scaleAmount);
        LeanTween.cancel(gameObject);
    }

    public void MoveCoin(float p_speed = 1.3f, bool _isReward = false)
    {
        m_TrailRenderer.Clear();
        Vector3 camPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 4.5f, Screen.height / 5));

        m_TrailRenderer.enabled = true;
        // Scales to zero and back twice, separately from the move below.
        LeanTween.scale(gameObject, Vector3.zero, p_speed).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeInOutSine);

        if (_isReward)
        {
            LeanTween.moveLocal(gameObject, GameScene.instance.m_objCoinGroup.transform.localPosition, p_speed).setEase(LeanTweenType.easeInOutExpo).setOnComplete(DisableCoin);
            return;
        }

        // Non-reward coins take 1.25 times longer, so 1.625 s at the default 1.3. They head to the
        // world point under screen position (width/4.5, height/5).
        LeanTween.move(gameObject,camPos, p_speed * 1.25f).setEase(LeanTweenType.easeInQuart).setOnComplete(DisableCoin);

        return;
    }

    public void DisableCoin()
    {
        m_TrailRenderer.enabled = false;
        gameObject.SetActive(false);
        GameScene.instance.AnimateCoin(2);

    }
}
