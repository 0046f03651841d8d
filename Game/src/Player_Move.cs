/*
 * Click-to-move and orbit-camera controller for the player found by the "Player" tag. Update reads
 * touch or mouse input and sets a destination Pos. Clicks that hit the UI layer are held back so
 * they never reach the world. PlayerMove then walks the player there and, on arrival at a tagged
 * object or NPC, sets the static OpenUI flag that other panels read and reset. LateUpdate orbits
 * the main camera around the player using rotationX, rotationY and distance. OnRoomIn switches
 * m_TeleportMode away from Node, which stops both input and orbit while a camera tween plays,
 * until OnChangeModo restores Node.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(CharacterController))]
public class Player_Move : MonoBehaviour
{

    public LayerMask hitLayer;
    public LayerMask UILayer;
    GameObject play;
    Vector3 m_Switch;
    public Vector3 Pos;
    public bool   isMoving;
    bool isHitObject;
    public static bool OpenUI;
    public static string  UIName;
    Quaternion rotation;
    public Vector3 nowPosition;
    Vector3 m_hitNpcPos;
    bool isHitNpc;
    public GameObject Cam;
    public Camera UiCam;
    public float rotationX;
    public float rotationY;
    public float yMinLimit = -50f;
    public float yMaxLimit = 50f;
    public float distance = 7f;
    Touch touch;
    public float pinchSpeed = -0.25f;
    public float minDistance = 2f;
    public float maxDistance = 30f;
    float lastDist;
    float curDist;
    bool TouchMove;
    public bool isInsider;
    public Vector2 startTouchPos;
    public Collider transObject;
    SceneChurch m_SceneChurch;
    TeleportMode m_TeleportMode;
    RoomInData theRoomInData;
    TweenPosition m_CamTweenPosition;
    TweenRotation m_CamTweenRotation;
    

    /// <summary>
    /// Node means free control. Each other value names one RoomInData entry, keyed by its
    /// ToString() text.
    /// </summary>
    public enum TeleportMode
    {
        Node,
        Transfer,
        Prayer,
        Church,
        Treasury,
    }

    //房間進入表現
    Dictionary<string, RoomInData> m_RoomInInfoMap = new Dictionary<string, RoomInData>();
    /// <summary>
    /// Camera tween start (FormPos, FormRotation), tween length in seconds and player facing for
    /// one room. SetCameraInitial reads ToRotation as distance, yaw and pitch, in that order.
    /// </summary>
    class RoomInData
    {
        public Vector3 FormPos;
        public Vector3 FormRotation;
        public Vector3 ToPos;
        public Vector3 ToRotation;
        public float RoomInTime;
        public Vector3 PlayerRotation;
    }

    //傳點
    Vector3 m_TransferFormPos = new Vector3(-200.00f, 1.00f, 0.00f);
    Vector3 m_TransferFormRotation = new Vector3(0.00f, 270.00f, 0.00f);

    Vector3 m_TransferToPos = Vector3.zero;
    Vector3 m_TransferToRotation = new Vector3(4.00f, -90.00f, 30.00f);

    float m_TransferRoomInTime = 3.00f;
    Vector3 m_TransferPlayerRotation = new Vector3(0.00f, -90.00f, 0.00f);

    //禱告室
    Vector3 m_PrayerFormPos = new Vector3(115.00f, 3.50f, 0.00f);
    Vector3 m_PrayerFormRotation = new Vector3(0.00f, 270.00f, 0.00f);

    Vector3 m_PrayerToPos = Vector3.zero;
    Vector3 m_PrayerToRotation = new Vector3(4.00f, -90.00f, 30.00f);

    float m_PrayerRoomInTime = 3.00f;
    Vector3 m_PrayerPlayerRotation = new Vector3(0.00f, -90.00f, 0.00f);

    //教堂
    Vector3 m_ChurchFormPos = new Vector3(0.00f, 0.80f, -2.00f);
    Vector3 m_ChurchFormRotation = new Vector3(0.00f, 180.00f, 0.00f);

    Vector3 m_ChurchToPos = Vector3.zero;
    Vector3 m_ChurchToRotation = new Vector3(4.00f, -180.00f, 30.00f);

    float m_ChurchRoomInTime = 3.00f;
    Vector3 m_ChurchPlayerRotation = new Vector3(0.00f, 180.00f, 0.00f);

    //秘密地點
    Vector3 m_TreasuryFormPos = new Vector3(0, 1.00f, 151.00f);
    Vector3 m_TreasuryFormRotation = new Vector3(0.00f, 0.00f, 0.00f);

    Vector3 m_TreasuryTomPos = Vector3.zero;
    Vector3 m_TreasuryToRotation = new Vector3(4.00f, 0.00f, 30.00f);

    float m_TreasuryRoomInTime = 3.00f;
    Vector3 m_TreasuryPlayerRotation = new Vector3(0.00f, 0.00f, 0.00f);



    CharacterController m_PlayerController;
    /// <summary>
    /// Looks up the CharacterController among the player's children on first use and caches it. The
    /// lookup uses play, so it must not run before Start assigns play.
    /// </summary>
    CharacterController PlayerController
    {
        get
        {
            if (m_PlayerController == null)
            {
                m_PlayerController = play.GetComponentInChildren<CharacterController>();
            }
            return m_PlayerController;
        }

    }

    public bool m_BoolCamMove;
    float _InputDownTime = 0;
    bool _IsInputDown;
    Animation m_playAnimation;

    /// <summary>
    /// Start resolves the player, cameras and tweens before any Update. The player is stored back
    /// into PlayerData so other scripts share the same object.
    /// </summary>
    void Start()
    {
        RoomIn_Initial();

        Input.multiTouchEnabled = true;

        PlayerData.s_PlayerData.m_Player = GameObject.FindWithTag("Player");
        play = PlayerData.s_PlayerData.m_Player;

        Cam = GameObject.FindWithTag("MainCamera");
        m_CamTweenPosition = Cam.GetComponent<TweenPosition>();
        m_CamTweenRotation = Cam.GetComponent<TweenRotation>();
        UiCam = GameObject.Find("UI Root/Camera").GetComponent<Camera>();

        // These values are replaced at once by SetCameraInitial below with the church values:
        // distance 4, rotationX -180, rotationY 30.
        rotationX = 10f;
        rotationY = 45f;

        m_SceneChurch = FindObjectOfType(typeof(SceneChurch)) as SceneChurch;

        SetCameraInitial(m_ChurchToRotation.x, m_ChurchToRotation.y, m_ChurchToRotation.z);


        m_playAnimation = play.GetComponentInChildren<Animation>();
        // In legacy Animation, higher layers take priority, so attack (4) overrides idle, idle1
        // and run.
        m_playAnimation["run"].layer = 1;
        m_playAnimation["idle1"].layer = 2;
        m_playAnimation["idle"].layer = 3;
        m_playAnimation["attack"].layer = 4;
    }

    /// <summary>
    /// Builds the four room entries from the field presets. Adding a duplicate key to the
    /// dictionary throws, so this must run only once per instance.
    /// </summary>
    void RoomIn_Initial()
    {

        RoomInData TransferInfo = new RoomInData();
        TransferInfo.FormPos = m_TransferFormPos;
        TransferInfo.FormRotation = m_TransferFormRotation;
        TransferInfo.ToPos = m_TransferToPos;
        TransferInfo.ToRotation = m_TransferToRotation;
        TransferInfo.RoomInTime = m_TransferRoomInTime;
        TransferInfo.PlayerRotation = m_TransferPlayerRotation;


        RoomInData PrayerInfo = new RoomInData();
        PrayerInfo.FormPos = m_PrayerFormPos;
        PrayerInfo.FormRotation = m_PrayerFormRotation;
        PrayerInfo.ToPos = m_PrayerToPos;
        PrayerInfo.ToRotation = m_PrayerToRotation;
        PrayerInfo.RoomInTime = m_PrayerRoomInTime;
        PrayerInfo.PlayerRotation = m_PrayerPlayerRotation;


        RoomInData ChurchInfo = new RoomInData();
        ChurchInfo.FormPos = m_ChurchFormPos;
        ChurchInfo.FormRotation = m_ChurchFormRotation;
        ChurchInfo.ToPos = m_ChurchToPos;
        ChurchInfo.ToRotation = m_ChurchToRotation;
        ChurchInfo.RoomInTime = m_ChurchRoomInTime;
        ChurchInfo.PlayerRotation = m_ChurchPlayerRotation;

        RoomInData TreasuryInfo = new RoomInData();
        TreasuryInfo.FormPos = m_TreasuryFormPos;
        TreasuryInfo.FormRotation = m_TreasuryFormRotation;
        TreasuryInfo.ToPos = m_TreasuryTomPos;
        TreasuryInfo.ToRotation = m_TreasuryToRotation;
        TreasuryInfo.RoomInTime = m_TreasuryRoomInTime;
        TreasuryInfo.PlayerRotation = m_TreasuryPlayerRotation;


        m_RoomInInfoMap.Add(TeleportMode.Transfer.ToString(), TransferInfo);
        m_RoomInInfoMap.Add(TeleportMode.Prayer.ToString(), PrayerInfo);
        m_RoomInInfoMap.Add(TeleportMode.Church.ToString(), ChurchInfo);
        m_RoomInInfoMap.Add(TeleportMode.Treasury.ToString(), TreasuryInfo);

    }

    /// <summary>
    /// Input runs only in Node mode, so a room-entry tween is not disturbed by clicks.
    /// </summary>
    void Update()
    {
        if (m_TeleportMode == TeleportMode.Node)
        {
            MobileInput();
        }
    }

    /// <summary>
    /// Orbiting runs in LateUpdate so the camera follows the player position after this frame's
    /// movement.
    /// </summary>
    void LateUpdate()
    {
        if (m_TeleportMode == TeleportMode.Node)
        {
            CameraRotation();
        }
    }




    /// <summary>
    /// Rebinds to a newly assigned PlayerData player and repeats the animation layer setup from
    /// Start.
    /// </summary>
    public void setPlayer()
    {


        play = PlayerData.s_PlayerData.m_Player;
        m_playAnimation = play.GetComponentInChildren<Animation>();

        m_playAnimation["run"].layer = 1;
        m_playAnimation["idle1"].layer = 2;
        m_playAnimation["idle"].layer = 3;
        m_playAnimation["attack"].layer = 4;
    }


    //UI 判定
    bool OnIsRayUI()
    {

        Ray ray = UiCam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 100.0f, UILayer))
        {
            Pos = nowPosition;            
            return true;
        }
        return false;
    }

    void OnHitObj(Ray inRay)
    {
        // Clicks are ignored while the attack animation plays.
        if (play.GetComponent<Animation>().IsPlaying("attack"))
            return;

        RaycastHit hit;
        if (Physics.Raycast(inRay, out hit, 100.0f, hitLayer))
        {
            if (hit.transform.tag == "Floor")
            {
                Pos = hit.point;
                // A hit within 0.1 units of the player moves Pos but starts no walk. For OpenUI
                // and Npc hits this also means no arrival action follows.
                if (Vector3.Distance(play.transform.position, Pos) > 0.1f)
                {
                    isMoving = true;
                }
            }
            else if (hit.transform.tag == "OpenUI")
            {
                Pos = hit.point;
                // m_Switch and isHitObject let PlayerMove open the object's UI once the player is
                // within 2 units.
                m_Switch = hit.point;
                UIName = hit.transform.name;
                SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.UIClick);

                if (Vector3.Distance(play.transform.position, Pos) > 0.1f)
                {
                    isMoving = true;
                    isHitObject = true;
                }
            }
            else if (hit.transform.tag == "Npc")
            {
                Pos = hit.point;
                // The NPC position and name are kept so PlayerMove can trigger the attack within 1
                // unit.
                m_hitNpcPos = hit.point;
                UIName = hit.transform.name;
                SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.UIClick);
                if (Vector3.Distance(play.transform.position, Pos) > 0.1f)
                {
                    isMoving = true;
                    isHitNpc = true;
                }

            }
        }
    }

    void MouseButtonDown0()
    {

        if (OnIsRayUI())
            return;


        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        OnHitObj(ray);
    }
    /// <summary>
    /// Drag orbiting: each axis delta is scaled by 5, and pitch is clamped to yMinLimit..yMaxLimit
    /// (-50..50 by default). Yaw resets to 0 once it passes ±360; for example, 358 plus 4 becomes
    /// 362, then 0.
    /// </summary>
    void MouseButtonDown1()
    {
        Vector2 delta = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        rotationX += delta.x * 5.0f;
        rotationY -= delta.y * 5.0f;
        rotationY = Mathf.Clamp(rotationY, yMinLimit, yMaxLimit);
        if (rotationX < -360f)
            rotationX = 0;
        if (rotationX > 360f)
            rotationX = 0;
    }

    /// <summary>
    /// Desktop input path: left click picks a target and right drag orbits. Scroll changes distance
    /// by ten times the axis value, so a wheel value of 0.1 lowers distance by 1. CameraRotation
    /// clamps the result later.
    /// </summary>
    void DeskopInput()
    {
        if (play == null)
        {
            return;
        }

        nowPosition = Pos;
        if (Input.GetMouseButtonDown(0))
        {
            MouseButtonDown0();
        }
        else if (Input.GetMouseButton(1))
        {
            MouseButtonDown1();
        }
        distance -= Input.GetAxis("Mouse ScrollWheel") * 10.0f;
        PlayerMove();
    }

    /// <summary>
    /// Handles both touch and mouse. Touch wins whenever touchCount is above 0. Otherwise a mouse
    /// press shorter than 0.1 s counts as a click, and a longer hold orbits the camera.
    /// </summary>
    void MobileInput()
    {
        if (play == null && Input.touchCount <= 0)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            _InputDownTime = 0;

            // A press starts timing a possible short click. The release is handled in the last
            // branch on the first frame the button is no longer held.
            _IsInputDown = true;
        }

        nowPosition = Pos;
        if (Input.touchCount > 0)
        {
            _InputDownTime += Time.deltaTime;
            // Clearing _IsInputDown here keeps a touch from also being handled later as a short
            // mouse click.
            _IsInputDown = false;

            if (OnIsRayUI())
                return;

            Touch firstTouch = Input.GetTouch(0);
            Ray ray = Camera.main.ScreenPointToRay(firstTouch.position);

            if (Input.touchCount == 1)
            {
                if (firstTouch.phase == TouchPhase.Began)
                {
                    startTouchPos = firstTouch.position;
                }
                else if (firstTouch.phase == TouchPhase.Moved)
                {
                    // Moving more than 5 pixels from the start point turns the touch into a drag.
                    // That drag orbits at 0.3 per pixel and suppresses the tap on release.
                    if (Vector2.Distance(startTouchPos, firstTouch.position) > 5)
                    {
                        TouchMove = true;

                        touch = Input.GetTouch(0);


                        rotationX += firstTouch.deltaPosition.x * 0.3f;
                        rotationY -= firstTouch.deltaPosition.y * 0.3f;
                        rotationY = Mathf.Clamp(rotationY, yMinLimit, yMaxLimit);
                        if (rotationX < -360f)
                        {
                            rotationX = 0;
                        }
                        if (rotationX > 360f)
                        {
                            rotationX = 0;
                        }
                    }
                }
                else if (firstTouch.phase == TouchPhase.Ended || firstTouch.phase == TouchPhase.Canceled)
                {
                    if (!TouchMove)
                    {
                        // A tap without a drag picks a world target at the touch position.
                        OnHitObj(ray);
                    }
                    TouchMove = false;
                }
            }
            else if (Input.touchCount > 1)
            {
                _IsInputDown = false;
                _InputDownTime += Time.deltaTime;

                if (OnIsRayUI())
                    return;

                if (Input.GetTouch(0).phase == TouchPhase.Moved ||
                   Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    TouchMove = true;

                    Touch touch1 = Input.GetTouch(0);
                    Touch touch2 = Input.GetTouch(1);

                    // Pinch zoom: the change is the distance between the two finger deltas times
                    // pinchSpeed/10. With the default -0.25 and a delta gap of 40, spreading the
                    // fingers subtracts 1 from distance (zoom in). Pinching adds 1.
                    curDist = Vector2.Distance(touch1.position, touch2.position);

                    if (curDist > lastDist)
                    {
                        distance += Vector2.Distance(touch1.deltaPosition, touch2.deltaPosition) * pinchSpeed / 10;
                    }
                    else
                    {
                        distance -= Vector2.Distance(touch1.deltaPosition, touch2.deltaPosition) * pinchSpeed / 10;
                    }
                    // lastDist keeps the finger gap between frames so the next frame can tell
                    // spreading from pinching.
                    lastDist = curDist;
                }
                else if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    TouchMove = false;
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            _InputDownTime += Time.deltaTime;
            MouseButtonDown1();

        }
        else if (_InputDownTime < 0.1f && _IsInputDown)
        {
            _InputDownTime = 0;
            _IsInputDown = false;
            MouseButtonDown0();
        }

        PlayerMove();
    }

    /// <summary>
    /// Each frame while isMoving is set, the player turns toward Pos and moves at 2 units per
    /// second through SimpleMove. The arrival checks run in order: tagged object within 2, then NPC
    /// within 1, then plain destination within 0.2.
    /// </summary>
    void PlayerMove()
    {
        if (isMoving && play != null)
        {
            turn(Pos);
            PlayerController.SimpleMove((Pos - play.transform.position).normalized * 2.0f);

            play.GetComponent<Animation>().CrossFade("run", 0.2f, PlayMode.StopAll);
            if (isHitObject && Vector3.Distance(play.transform.position, m_Switch) <= 2.0f)
            {
                isMoving = false;
                isHitObject = false;
                // OpenUI is static, so the UI scripts can see the arrival;
                // UIPrayControl.OnQueryPray clears it again.
                OpenUI = true;
                play.GetComponent<Animation>().CrossFade("idle");
            }
            else if (isHitNpc && Vector3.Distance(play.transform.position, m_hitNpcPos) <= 1.0f )
            {

                isMoving = false;
                isHitNpc = false;
                OpenUI = true;

                // The NPC is found by the name saved in UIName. The attack plays only if it is not
                // already playing and the NPC's AIUglyEvil is not dead.
                if (!play.GetComponent<Animation>().IsPlaying("attack") && !GameObject.Find(UIName).GetComponent<AIUglyEvil>()._die)
                    play.GetComponent<Animation>().CrossFade("attack",0.5f, PlayMode.StopAll);
            }
            else if (Vector3.Distance(play.transform.position, Pos) <= 0.2f)
            {
                isMoving = false;
                play.GetComponent<Animation>().CrossFade("idle");
            }
        }
        else 
        {
            play.GetComponent<Animation>().CrossFade("idle");
        }
    }


    /// <summary>
    /// Slerps the facing toward the target by Time.deltaTime*6 of the remaining angle each frame.
    /// At 60 fps that is about a tenth of the angle per frame. Pitch and roll are then zeroed so
    /// the player stays upright.
    /// </summary>
    void turn(Vector3 Pos)
    {
        rotation = Quaternion.LookRotation(Pos - play.transform.position, Vector3.up);
        play.transform.rotation = Quaternion.Slerp(play.transform.rotation, rotation, Time.deltaTime * 6);
        play.transform.eulerAngles = new Vector3(0, play.transform.eulerAngles.y, 0);
        
    }

    /// <summary>
    /// Places the camera at the player position plus (0, 0, -distance) rotated by pitch rotationY
    /// and yaw rotationX. For example, pitch 0, yaw 0 and distance 7 put the camera 7 units behind
    /// on -z, facing +z.
    /// </summary>
    void CameraRotation()
    {
        distance = Mathf.Clamp(distance, minDistance, maxDistance);

        Quaternion rotation = Quaternion.Euler(rotationY, rotationX, 0);
        Vector3 position = new Vector3(0.0f, 0.0f, -distance);
        Vector3 camPosition = rotation * position + play.transform.position;
        Cam.transform.position = camPosition;
        Cam.transform.rotation = rotation;

    }

    void OnResetPlayerRotation(RoomInData inRoomInData)
    {
        play.transform.eulerAngles = inRoomInData.PlayerRotation;
    }

    /// <summary>
    /// Node has no map entry, so passing it throws KeyNotFoundException. The camera is first
    /// snapped to the room's final orbit pose. That pose becomes the tween target, and FormPos and
    /// FormRotation are the tween start, so the call order here matters.
    /// </summary>
    public void OnRoomIn(TeleportMode theMode)
    {       
       
        theRoomInData = m_RoomInInfoMap[theMode.ToString()];
        SetCameraInitial(theRoomInData.ToRotation.x, theRoomInData.ToRotation.y, theRoomInData.ToRotation.z);      
        // Leaving Node stops Update and LateUpdate from moving the camera, so the tween is not
        // overwritten.
        m_TeleportMode = theMode;
        CameraRotation();
        OnResetPlayerRotation(theRoomInData);
        
        
        m_CamTweenPosition.to = Cam.transform.position;
        m_CamTweenPosition.from = theRoomInData.FormPos;
        m_CamTweenPosition.duration = theRoomInData.RoomInTime;
        m_CamTweenPosition.gameObject.SetActive(true);

        
        m_CamTweenRotation.from = theRoomInData.FormRotation;
        m_CamTweenRotation.to = Cam.transform.rotation.eulerAngles;
        m_CamTweenRotation.duration = theRoomInData.RoomInTime;
        m_CamTweenRotation.gameObject.SetActive(true);
        

        // Rewinding before Play makes the tween restart from FormPos even if it already ran.
        m_CamTweenPosition.ResetToBeginning();
        m_CamTweenPosition.Play();
        
        m_CamTweenRotation.ResetToBeginning();
        m_CamTweenRotation.Play();


        // SceneChurch gets the tween length (3 s in every preset) so it can match its UI movement
        // to the camera.
        m_SceneChurch.OnChurchUIMove(m_CamTweenPosition.duration);
         m_BoolCamMove = true;


    }

    public void closecammove()
    {
        m_BoolCamMove = false;
    }

    /// <summary>
    /// Returns to free control, which turns input and orbiting back on.
    /// </summary>
    public void OnChangeModo()
    {
        m_TeleportMode = TeleportMode.Node;
    }

    /// <summary>
    /// Distance is clamped to minDistance..maxDistance. The room presets pass 4 as distance, which
    /// is within the default range of 2..30.
    /// </summary>
    void SetCameraInitial(float inDistancem, float InrotationX, float InrotationY)
    {
        distance = Mathf.Clamp(inDistancem, minDistance, maxDistance);
        rotationX = InrotationX;
        rotationY = InrotationY;        
    }


    /// <summary>
    /// Destroys the shared player object along with this controller and clears the PlayerData
    /// reference to it.
    /// </summary>
    void OnDestroy()
    {
        Destroy(PlayerData.s_PlayerData.m_Player);
        PlayerData.s_PlayerData.m_Player = null; 

    }

    


    ArrayList infoall = new ArrayList();
    /// <summary>
    /// Draws each string in infoall as an IMGUI label on every GUI event.
    /// </summary>
    void OnGUI()
    {
        foreach (string info in infoall)
        {
            GUILayout.Label(info);
            
        }     

    }
}
