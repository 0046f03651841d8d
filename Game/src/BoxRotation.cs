/*
 * Turns RotationObject about its Y axis on drag: leftward drags turn it one way and rightward
 * drags the other, at RotationSpeed degrees per second scaled by frame time.
 */
using UnityEngine;

public class BoxRotation : MonoBehaviour 
{
    public GameObject RotationObject;
    public float RotationSpeed = 500.0f;
	void Start()
    {
	
	}
	void Update() 
    {
	
	}

    void OnDrag(Vector2 delta)
    {
        if (RotationObject == null)
            return;

        if (delta.x < 0f)
        {
            RotationObject.transform.Rotate(0f, RotationSpeed * Time.deltaTime, 0f);
        }
        else if (delta.x > 0f)
        {
            RotationObject.transform.Rotate(0f, -1f * RotationSpeed * Time.deltaTime, 0f);
        }
    }
}
