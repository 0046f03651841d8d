/*
 * Destroys its own store cell when the cell's position inside the scroll view leaves min to max on
 * either axis, unless on is set. That position is the cell's local position plus the panel's.
 * Start must run first, because it caches the transform and the parent UIScrollView that IsOutside
 * reads.
 */
using UnityEngine;

public class Item : MonoBehaviour {

    Transform tr;
    [HideInInspector] public bool on;
    Transform panel;
    public float min = -100;
    public float max = 500;
    
    void Start()
    {
        tr = transform;
        //尋找scrollview的位置
        panel = NGUITools.FindInParents<UIScrollView>(gameObject).transform;
    }

    //要銷毀拘外的item
    void OnOutside()
    {
        Destroy(gameObject);
    }

    //確認是不是拘外
    bool IsOutside()
    {
        Vector3 pos = tr.localPosition + panel.localPosition;

        if (pos.y > max || pos.y < min || pos.x > max || pos.x < min)
        {
            return true;
        }

        return false;
    }

    void Update()
    {
        if(IsOutside() && !on)  
        { 
            OnOutside(); 
        }
    }
}
