/*
 * Scrolls the entries of ADControl.PrayList one at a time across an NGUI clipped panel. Each entry
 * enters at the right edge, half the clip width from the center, and moves left at m_speed per
 * second. Once the entry is fully past the left edge the list is rotated, so the next entry
 * follows.
 */
using UnityEngine;

public class PrayListMarquee : MonoBehaviour {

	public ADControl m_ADControl;
	public float m_speed = -0.1f;

	private bool m_bScrolling = false;
	public UILabel m_targetText;

	private UIPanel m_panel;

	// Use this for initialization
	void Awake () {
		m_panel = this.gameObject.GetComponent<UIPanel>();


		if(m_targetText==null)
			{
			m_targetText = this.gameObject.GetComponentInChildren<
			UILabel>();
			}

		resetAll();
	}

	void OnDisable()
	{
		resetAll();
	}

	public void resetAll()
	{
		m_bScrolling = false;
		m_targetText.pivot = UIWidget.Pivot.Left;

		// clipRange.z is the clip width, so half of it is the right edge of the centered clip
		// area; a width of 400 starts the label at x 200.
		float start_x = m_panel.clipRange.z / 2;
		m_targetText.transform.localPosition = new Vector3(start_x,m_targetText.transform.localPosition.y,m_targetText.transform.localPosition.z);
	}



	void LateUpdate () {

		if(m_ADControl.PrayList.Count==0)
		{
			m_targetText.text = string.Empty;
			return;
		}

		if(m_targetText!=null)
		{
			float scroll_start = m_panel.clipRange.z/2;
			// The end lies past the left edge by the label's width, so the whole text leaves view
			// before the next entry starts.
			float scroll_end = m_panel.clipRange.z/2*-1 - m_targetText.transform.localScale.x*m_targetText.relativeSize.x;
		if(!m_bScrolling)
		{
			// Loads the head entry only when the label is at the start position set by resetAll or
			// by the reset below.
			if (m_targetText.transform.localPosition.x >= scroll_start)
			{
				m_targetText.text = m_ADControl.PrayList[0];
				m_bScrolling = true;
				
				m_targetText.pivot = UIWidget.Pivot.Right;
			}	
		}


		if(m_bScrolling)
			{
			if (m_targetText.transform.localPosition.x <= scroll_end)
			{
				m_bScrolling = false;
				
				m_targetText.pivot = UIWidget.Pivot.Left;
			}	
			}
			
			if(m_bScrolling)
			{
				m_targetText.transform.Translate( (Time.deltaTime * m_speed), 0f, 0f);
			}
		else
		{
			// Rotating moves the shown entry to the back, so entries loop in order; moving the
			// label back to scroll_start lets the next frame load the new head.
			m_ADControl.PrayList.Add(m_ADControl.PrayList[0]);
			m_ADControl.PrayList.RemoveAt(0);
			m_targetText.text = string.Empty;

			m_targetText.transform.localPosition = new Vector3(scroll_start, m_targetText.transform.localPosition.y, m_targetText.transform.localPosition.z);
		}


		}
	}

	void OnDestroy()
	{
		m_panel = null;
	}
}
