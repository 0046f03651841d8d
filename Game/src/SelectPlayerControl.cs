/*
 * Runs a rotating disc of selectable characters. Dragging the mouse turns m_DiscFloor. On release,
 * the character nearest FormPoint becomes the choice and the disc eases until that character's
 * angle faces the front. On arrival the character plays idle1, the pick texture pops in and the
 * name and info labels are filled. m_ShowPlayerindex is static, and SceneSelectPlayer reads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectPlayerControl : MonoBehaviour {

    public GameObject m_DiscFloor;
    public List<GameObject> m_AllPlayerpoint = new List<GameObject>();      //所有的角色Empty位置
    public List<Animation> m_AllPlayerAnimationList = new List<Animation>();   //角色的Animator
    private List<float> m_AllPlayerAngles = new List<float>();         //每個站點上的角色要轉向的角度

  
  
    private bool m_IsTouch;
    private Transform m_FormPoint;
    /// <summary>
    /// Indexes m_AllPlayerpoint, m_AllPlayerAngles, the animation and texture lists and the
    /// five-entry label lists, so each of these needs an entry for every point.
    /// </summary>
    public static int m_ShowPlayerindex ;
    private bool m_IsAutoRotation ;             //啟動自動轉向要站點的角度
    public float speed = 20f;

    private Vector2 m_screenPos = default(Vector2);

    public UITexture pickTexture;
    public Texture2D[] m_PickmeTexture;

    public GameObject UIPlayerInfo1;
    public GameObject UIPlayerInfo2;
    public UILabel m_NameLabel;
    public UILabel m_InfoLabel;
    private bool m_IsShowInfo;
    private List<string> m_Name = new List<string>() { "207001", "207003", "207005", "207007", "207009" };
    private List<string> m_info = new List<string>() { "207002", "207004", "207006", "207008", "207010" };
    // Use this for initialization
    
	void Start () {

        //多點觸控打開啊
        Input.multiTouchEnabled = true;
        m_FormPoint = gameObject.transform.FindChild("FormPoint");

        float angle = 0;
        // Angles are evenly spaced in list order: with five points they are 0, 72, 144, 216 and
        // 288 degrees.
        float oneangle =  360f / m_AllPlayerpoint.Count;
        foreach (GameObject _obj in m_AllPlayerpoint)
        {
            m_AllPlayerAngles.Add(angle);
            angle += oneangle;
        }
        

        if (!m_FormPoint)
        {
            Debug.LogError("m_FormPoint == null");
        }

        foreach(Animation _an in m_AllPlayerAnimationList)
        {
            _an["idle"].layer = 0;
            _an["idle1"].layer = 1;
        }

        StartCoroutine("OnStartAnimation");
        UIPlayerInfo2.SetActive(false);
    }

  

    void LateUpdate()
    {
        DeskopInput();

        if (m_IsAutoRotation)
        {
            // Each frame closes a deltaTime * 5 share of the gap, about 8 percent at 60 frames, so
            // the disc slows as it nears its target.
            m_DiscFloor.transform.localEulerAngles = Vector3.Lerp(m_DiscFloor.transform.localEulerAngles, 
                new Vector3(m_DiscFloor.transform.localEulerAngles.x, m_AllPlayerAngles[m_ShowPlayerindex], m_DiscFloor.transform.localEulerAngles.z),
                Time.deltaTime * 5) ;

            // Within half a degree counts as arrived; the labels and texture are set once here and
            // auto rotation stops.
            if (Mathf.Abs(m_DiscFloor.transform.localEulerAngles.y - m_AllPlayerAngles[m_ShowPlayerindex]) < 0.5f)
            {
                m_AllPlayerAnimationList[m_ShowPlayerindex].CrossFade("idle1", 0.3f);
                OnOpenTweenScaleTexture();
                m_NameLabel.text = Localization.Get(m_Name[m_ShowPlayerindex]);
                m_InfoLabel.text = Localization.Get(m_info[m_ShowPlayerindex]);
                UIPlayerInfo2.SetActive(m_IsShowInfo);
                m_IsAutoRotation = false;
            }
        }
    }

    
   /// <summary>
   /// 桌機用的
   /// </summary>
    void DeskopInput()
    {
        //轉圈圈
        float mouseX = Input.GetAxis("Mouse X");

        if (mouseX != 0 && m_IsTouch && Input.GetMouseButton(0))
        {
            //當滑鼠左右移動的時候，使角色跟著轉圈圈
            if (mouseX > 0)
            {
                // Turns at speed degrees per second against the mouse direction; only the sign of
                // the mouse motion matters.
                m_DiscFloor.transform.localEulerAngles += new Vector3(0, - Time.deltaTime * speed, 0);
            }
            else
            {
                m_DiscFloor.transform.localEulerAngles += new Vector3(0, Time.deltaTime * speed, 0);
            }
        }
    }

    public void OnRotationPlayer()
    {
        // A point must be nearer than 200 units to FormPoint to win; if none is, index 0 is kept.
        float _min = 200;
        m_ShowPlayerindex = 0;
        int _index = 0;
        foreach (GameObject _obj in m_AllPlayerpoint)
        {
            float  _mag = (_obj.transform.position - m_FormPoint.position).magnitude;
            if (_min > _mag)
            {
                _min = _mag;
                m_ShowPlayerindex = _index;
            }
            _index++;
        }

        if (m_ShowPlayerindex == 0)
        {
            // Index 0 can be reached at 0 or 360 degrees. Taking the side of 180 the disc is on
            // avoids a sweep through every other angle; from 350 it eases to 360.
            if (m_DiscFloor.transform.localEulerAngles.y > 180f)
            {
                m_AllPlayerAngles[m_ShowPlayerindex] = 360f;
            }
            else
            {
                m_AllPlayerAngles[m_ShowPlayerindex] = 0f;
            }
        }
    }

    void OnClick()
    {
        m_IsShowInfo = !m_IsShowInfo;
        UIPlayerInfo2.SetActive(m_IsShowInfo);
    }

    /// <summary>
    /// Pressing stops auto rotation and hides the info so that dragging takes over; releasing picks
    /// the nearest character and starts easing.
    /// </summary>
    void OnPress(bool InTouch)
    {
        m_IsTouch = InTouch;
        m_IsAutoRotation = false;
        UIPlayerInfo2.SetActive(false);
        if (!InTouch)
        {
            OnRotationPlayer();
            m_IsAutoRotation = true;
        }
    }

    IEnumerator OnStartAnimation()
    {
        // Every 0.2 seconds, any character whose animation has stopped is cross-faded back into
        // idle.
        while (true)
        {
            foreach(Animation _an in m_AllPlayerAnimationList)
            {
                if (!_an.isPlaying)
                {
                    _an.CrossFade("idle", 0.3f);
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    void OnOpenTweenScaleTexture()
    {
        TweenScale _scale = pickTexture.GetComponent<TweenScale>();
        pickTexture.mainTexture = m_PickmeTexture[m_ShowPlayerindex];
        _scale.ResetToBeginning();
        _scale.Play();
    }

    public float OnCloseTweenScaleTexture()
    {
        TweenScale _scale = pickTexture.GetComponent<TweenScale>();
        _scale.from = Vector3.one;
        _scale.to = Vector3.zero;
        _scale.ResetToBeginning();
        _scale.Play();
        m_AllPlayerAnimationList[m_ShowPlayerindex].Play(PlayMode.StopAll);
        m_AllPlayerAnimationList[m_ShowPlayerindex].CrossFade("idle1", 0.3f);
        UIPlayerInfo1.gameObject.SetActive(false);
        // The duration of the shrink tween plus the chosen character's default clip length.
        return (_scale.duration + m_AllPlayerAnimationList[m_ShowPlayerindex].clip.length) ;
    }

    public void OcCloseinfo()
    {
        m_IsShowInfo = false;
        UIPlayerInfo2.SetActive(m_IsShowInfo);
    }
}
