using UnityEngine;

public class CameraSetup : MonoBehaviour{

    private const float TIME_TO_WAIT_FOR_MOUSE_MOVEMENT = 0.1f; // handles case where no mouse movements and but touching 
    
    private UICamera uiCamera;
    private Vector3 lastMousePosition;
    private float timeSinceLastMouseMovement;
    
    void Awake() {
        uiCamera = GetComponent<UICamera>();

        uiCamera.useTouch = false; // disable touch input
        uiCamera.useMouse = true;  // enable mouse

        lastMousePosition = Input.mousePosition;
    }

    void Update() {
        float deltaMousePosition = Vector3.Distance(
                lastMousePosition, Input.mousePosition); // & reset lastmousePosition
        lastMousePosition = Input.mousePosition;
        if (Input.touchCount > 0) { // iphone, ipad
            if (uiCamera.useTouch == false) {
                uiCamera.useTouch = true;  // turn on touch input 
                uiCamera.useMouse = false; // turn off mouse input
            }
        } else if (deltaMousePosition > 0f) {
            timeSinceLastMouseMovement = TIME_TO_WAIT_FOR_MOUSE_MOVEMENT;
            if (uiCamera.useMouse == false) {
                uiCamera.useTouch = false; // turn off touch input
                uiCamera.useMouse = true;  // turn on mouse input
            }
        } else { // no mouse movement, literally
            if (timeSinceLastMouseMovement < 0 && uiCamera.useTouch == false) {
                uiCamera.useTouch = true; 
                uiCamera.useMouse = false;
            }
            timeSinceLastMouseMovement -= Time.deltaTime;
        }
    }
    
    // could be Input.anyKey but may need with a Virtual keyboard
    void OnGUI() {
        if (Event.current.isMouse) {
            timeSinceLastMouseMovement = TIME_TO_WAIT_FOR_MOUSE_MOVEMENT;
        }
    }
}
