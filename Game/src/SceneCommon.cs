/*
 * Base MonoBehaviour for a scene. Awake stores the object as the static instance, loads static
 * data and the HTTP cache, and adds HttpRequestUtil to an object named "HttpScript" if one exists.
 * It also routes clicks from every "btn"-tagged object to postProcessButtonClick, which subclasses
 * override along with processHttpResponse.
 */
using UnityEngine;
public class SceneCommon : MonoBehaviour 
{
	public static SceneCommon instance;

	public virtual void Awake()
	{
		// Each Awake overwrites instance, so it points to the most recently woken SceneCommon.
		instance = this;

        StaticData.init();
        Singleton<HttpCache>.Instance.init();
        initHttpUtil();
        initAllButtonAndLabel();
	}

    private void initHttpUtil()
    {
        GameObject script = GameObject.Find("HttpScript");

        if (script != null && script.GetComponent<HttpRequestUtil>() == null)
        {
            script.AddComponent<HttpRequestUtil>();
        }
    }

    private void initAllButtonAndLabel()
    {
        Utility.initAllButton(ButtonClick);
    }
    private void OnApplicationPause()
    {
    }

    private void OnApplicationQuit()
    {
    }

	public void ButtonClick(GameObject button)
	{
		postProcessButtonClick (button);
	}

	public virtual void postProcessButtonClick(GameObject button)
	{
	}

	public virtual void processHttpResponse(HttpRequestInfoTYPE type, IDynamicData data)
	{
	}
}
