/*
 * Scrolls the first ADControl.MarqueeList entry from right to left across the clipping panel, then
 * moves that entry to the end of the list so the next one comes up. resetAll puts the label at the
 * right clip edge on Awake and OnDisable. LateUpdate does nothing while the list is empty, and the
 * rotation changes the same list that ADChange indexes into.
 */
using UnityEngine;

public class ADMarquee : MonoBehaviour {  

    public ADControl m_ADControl;

    private bool m_bScrolling = false;

    public UILabel m_targetText;
    private UIPanel m_panel;
    public float m_speed = -0.1f;

    void Awake()
    {
        m_panel = gameObject.GetComponent<UIPanel>();
        if (m_targetText == null)
            m_targetText = gameObject.GetComponentInChildren<UILabel>();

        resetAll();
    }

    void OnDisable()
    {
        resetAll();
    }

    // 回復初始化
    private void resetAll()
    {
        m_bScrolling = false;
        m_targetText.pivot = UIWidget.Pivot.Left;
        // Half the clip width is the right-edge offset, so a 400-wide clip puts the label at x =
        // 200.
        float W = m_panel.clipRange.z / 2;
        m_targetText.transform.localPosition = new Vector3(W, m_targetText.transform.localPosition.y, m_targetText.transform.localPosition.z);
    }

    void LateUpdate()
    {
        if ( m_ADControl.MarqueeList.Count == 0 )
        {
            return;
        }

        if (m_targetText != null)
        {
            float screenWidth = m_panel.clipRange.z / 2;
            // Left stop point is the left clip edge minus the label's scaled width; a 400-wide
            // clip with a 100-wide label gives -300.
            float Mi = (m_panel.clipRange.z / 2) * -1 - m_targetText.transform.localScale.x * m_targetText.relativeSize.x;

            if (!m_bScrolling)
            {
                if (m_targetText.transform.localPosition.x >= screenWidth)
                {
                    m_targetText.text = m_ADControl.MarqueeList[0];
                    m_bScrolling = true;
                    m_targetText.pivot = UIWidget.Pivot.Right;
                }
            }

            if (m_bScrolling)
            {
                // On the frame the label passes the stop, the else branch below rotates the list
                // and returns the label to the right edge, and the next frame starts the new first
                // entry.
                if (m_targetText.transform.localPosition.x <= Mi)
                {
                    m_bScrolling = false;
                    m_targetText.pivot = UIWidget.Pivot.Left;
                }
            }


            if (m_bScrolling)
            {
                m_targetText.transform.Translate(Time.deltaTime * m_speed, 0, 0);
            }
            else
            {
                var tmp = m_ADControl.MarqueeList[0];
                m_ADControl.MarqueeList.RemoveAt( 0 );
                m_ADControl.MarqueeList.Add( tmp );

                m_targetText.text = string.Empty;
                m_targetText.transform.localPosition = new Vector3(screenWidth, m_targetText.transform.localPosition.y, m_targetText.transform.localPosition.z);
            }
        }
    }

    void OnDestroy()
    {
        m_panel = null;
    }
}
