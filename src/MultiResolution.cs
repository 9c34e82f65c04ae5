/*
 * Widens or narrows this object's horizontal scale once at startup so layout built for a 480 by
 * 800 portrait screen spans the real screen width.
 */
using UnityEngine;

public class MultiResolution : MonoBehaviour
{
    #region [部属]
    Transform m_tranform;
    static float BASE_WIDTH = 480.0f;
    static float BASE_HEIGHT = 800.0f;
    #endregion

    void Start()
    {
        m_tranform = transform;
        setScale();
    }

    private float scaledBaseWidth;
    private float percentScale;

    private void setScale()
    {
        // At 1080x1920, the scaled width is 480/800*1920 = 1152, so x scale is multiplied by
        // 1080/1152 = 0.9375.
        scaledBaseWidth = BASE_WIDTH / BASE_HEIGHT * Screen.height;
        percentScale = Screen.width / scaledBaseWidth;
        m_tranform.localScale = new Vector3(m_tranform.localScale.x * percentScale, m_tranform.localScale.y, 1);
    }
}
