// Stands in for NGUI 3.x: the controls UIWidgetContainer, UIButtonColor, UIButton, UIToggle, UIProgressBar, UISlider,
// UIScrollBar, UIPopupList, UIInput, UILocalize, UIPlaySound, UIButtonActivate; they keep the value the scripts set and answer a click.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }
}

public class UIButton : UIButtonColor
{
    // Run on a click while the button is enabled (wired in the scene; a host or test adds an EventDelegate).
    public List<EventDelegate> onClick = new List<EventDelegate>();

    string mNormalSprite;

    // Enabled when the component and its collider are; switching it switches the collider, which takes clicks.
    public override bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null)
                col.enabled = value;
            else
                enabled = value;
        }
    }

    // The sprite shown in the normal state: at first the name on the object's sprite; setting it shows it there.
    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null)
            {
                UISprite sprite = GetComponent<UISprite>();
                if (sprite != null)
                    mNormalSprite = sprite.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
                sprite.spriteName = value;
        }
    }

    void OnClick()
    {
        if (isEnabled)
            EventDelegate.Execute(onClick);
    }
}

public class UIToggle : UIWidgetContainer
{
    // Run when the value changes (wired in the scene); at Start each toggle announces its starting value.
    public List<EventDelegate> onChange = new List<EventDelegate>();

    // Tabs: checking one toggle of a group (not 0) unchecks the others, and a checked one stays checked on a click.
    public int group = 0;

    public bool startsActive = false;

    bool mValue;
    bool mStarted = false;

    public bool value
    {
        get { return mStarted ? mValue : startsActive; }
        set
        {
            if (!mStarted)
                startsActive = value;
            else if (group == 0 || value)
                Set(value);
        }
    }

    void Start()
    {
        mStarted = true;
        mValue = !startsActive;
        Set(startsActive);
    }

    void Set(bool state)
    {
        if (mValue == state)
            return;
        if (state && group != 0)
        {
            foreach (UIToggle other in FindObjectsOfType(typeof(UIToggle)))
            {
                if (other != this && other.group == group && other.mStarted)
                    other.Set(false);
            }
        }
        mValue = state;
        EventDelegate.Execute(onChange);
    }

    // A click checks or unchecks it.
    void OnClick()
    {
        if (enabled)
            value = !value;
    }
}

// Shows or hides its target on a click (NGUI's UIButtonActivate).
public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        if (target != null)
            target.SetActive(state);
    }
}

public class UIProgressBar : UIWidgetContainer
{
    // Run when the value changes (wired in the scene; the player drags the bar).
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    // From 0 to 1.
    public float value
    {
        get { return mValue; }
        set
        {
            float old = mValue;
            mValue = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (mValue != old)
                EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}

public class UIPopupList : UIWidgetContainer
{
    string mValue;

    public string value
    {
        get { return mValue; }
        set { mValue = value; }
    }
}

public class UIInput : MonoBehaviour
{
    // Run when the text changes, and when the player submits it (Enter); wired in the scene.
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    // Shows what is typed.
    public UILabel label;

    string mValue = "";

    // The text typed in (a host or test sets it as the player would type it).
    public string value
    {
        get { return mValue; }
        set
        {
            string old = mValue;
            mValue = value ?? "";
            if (label != null)
                label.text = mValue;
            if (mValue != old)
                EventDelegate.Execute(onChange);
        }
    }

    // The player presses Enter in the input.
    public void Submit()
    {
        if (gameObject.activeInHierarchy)
            EventDelegate.Execute(onSubmit);
    }
}

// Shows the localized text of key on the label of its object, when it starts and each time it is enabled again.
public class UILocalize : MonoBehaviour
{
    public string key;

    bool mStarted = false;

    void Start()
    {
        mStarted = true;
        OnLocalize();
    }

    void OnEnable()
    {
        if (mStarted)
            OnLocalize();
    }

    void OnLocalize()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(key))
            label.text = Localization.Get(key);
    }
}

// Plays a sound on click in NGUI; sound makes nothing audible here.
public class UIPlaySound : MonoBehaviour
{
}
