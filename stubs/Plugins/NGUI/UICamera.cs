// Stands in for NGUI 3.x: UICamera, the UI camera's input switches, and Notify, which delivers an input event to an object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public bool useMouse = true;
    public bool useTouch = true;

    // How a click reaches an object (the host or a test clicks with Notify(go, "OnClick", null)): the message goes to
    // every script on the object, as NGUI sends it, and only to an active object.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
