/*
 * Fade overlay. While On_off is set, the alpha rises by 0.1 each frame up to 1; otherwise it falls
 * to 0. Black_on and Black_off report when each end has been reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class black : MonoBehaviour
{
    public static black instance;

    private Image m_Black;

    public bool On_off;

    public bool Black_on;
    public bool Black_off;
    
    void Awake()
    {
        // The Image is fetched in Awake so it is ready before the first Update. The instance is
        // published later, in Start.
        m_Black = gameObject.GetComponent<Image>();
    }
    void Start()
    {
        instance = this;
    }

    void Update()
    {
        if (On_off)
        {
            // The step is per frame, so a full fade takes about 10 frames whatever the frame rate.
            m_Black.color = new Color(1, 1, 1, m_Black.color.a + 0.1f);
            // The flag is set only once the sum passes 1, and then the alpha is clamped to exactly
            // 1.
            if (m_Black.color.a > 1)
            {
                m_Black.color = new Color(1, 1, 1, 1f);
                Black_on = true;
            }
            // Cleared every frame while fading in, so the two flags are never both true.
            Black_off = false;
        }
        else
        {
            m_Black.color = new Color(1, 1, 1, m_Black.color.a - 0.1f);
            if (m_Black.color.a < 0)
            {
                m_Black.color = new Color(1, 1, 1, 0f);
                Black_off = true;
            }
            Black_on = false;
        }
    }
}
