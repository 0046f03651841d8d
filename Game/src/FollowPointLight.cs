/*
 * Moves m_FX along the children of the "LightPointParent" child, in child order, easing toward
 * each point until it is within m_Magnitude and then aiming at the next. After the last point it
 * resets and waits m_WaitTiem seconds before the next pass. Start builds the point list, and
 * Update drives movement while Time.time is past m_RunTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class FollowPointLight : MonoBehaviour
{
    private Transform m_LightPointParent;

    private List<Transform> m_LightPointList = new List<Transform>();

    private List<Vector3> m_NextLightPointNormalizeList = new List<Vector3>();

    private int m_PointCount;

    private int _NextCount;

    public float m_Speed = 10f;

    public float m_Magnitude = 0.2f;

    public mode m_showMode;

    public float m_WaitTiem = 2f;

    private float m_RunTime;

    public GameObject m_FX;

    public bool m_IsResetActive;

    void Start()
    {
        m_LightPointList.Clear();
        m_LightPointParent = gameObject.transform.FindChild("LightPointParent");
        m_PointCount = m_LightPointParent.transform.childCount;

        for (int i = 0; i < m_PointCount; i++)
        {
            m_LightPointList.Add(m_LightPointParent.transform.GetChild(i));
        }

        for (int i = 0; i < m_PointCount - 1; i++)
        {
            Vector3 _LightNormlizeVector = (m_LightPointList[i].position - m_LightPointList[i + 1].position).normalized;
            m_NextLightPointNormalizeList.Add(_LightNormlizeVector);
        }

        m_FX.transform.position = m_LightPointList[0].position;

        OnResetFX();
    }

    // Update is called once per frame
    void Update()
    {
        // m_RunTime starts at 0, so movement begins at once; after each full pass it is pushed
        // m_WaitTiem seconds ahead.
        if (Time.time > m_RunTime)
        {
            OnRunFX();
        }
    }

    private void OnRunFX()
    {
        
        if (m_IsResetActive)
        {
            m_FX.gameObject.SetActive(true);
        }

        if (m_showMode == mode.Lerp)
        {
            // Lerp with t = deltaTime × speed closes a fixed share of the remaining gap each frame
            // (about 1/6 at 60 fps with speed 10), so the FX never lands exactly and
            // checkMagnitude decides arrival.
            m_FX.transform.position = Vector3.Lerp(m_FX.transform.position, m_LightPointList[_NextCount].position, Time.deltaTime * m_Speed);
        }

        if (m_showMode == mode.SLerp)
        {
            m_FX.transform.position = Vector3.Slerp(m_FX.transform.position, m_LightPointList[_NextCount].position, Time.deltaTime * m_Speed);
        }
        

        if (checkMagnitude(m_FX.transform.position, m_LightPointList[_NextCount].position))
        {
            _NextCount++;
            // The direction list holds one entry per gap, so with 4 points Count is 3: reaching
            // point 3 raises _NextCount to 4, which passes 3 and restarts the path.
            if (_NextCount > m_NextLightPointNormalizeList.Count)
            {
                OnResetFX();
                m_RunTime = Time.time + m_WaitTiem;
            }
        }
    }

    private void OnResetFX()
    {
        _NextCount = 0;
        // When m_IsResetActive is false the FX stays visible where it is, then eases from the last
        // point back to the first.
        if (m_IsResetActive)
        {
            m_FX.gameObject.SetActive(false);
            m_FX.transform.position = m_LightPointList[0].position;
        }
       
    }

    private bool checkMagnitude(Vector3 inPos1, Vector3 inPos2)
    {
        if ((inPos1 - inPos2).magnitude < m_Magnitude)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    public enum mode
    {
        Lerp,
        SLerp
    }

}
