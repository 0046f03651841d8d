/*
 * Base type for API responses whose JSON carries err_code and err_desc. parseFromRestfulAPI
 * returns a new T built from the text by LitJson, leaving this instance unchanged. getErrorCode
 * first checks for the multi-device login code, in which case it shows a message whose callback
 * reloads FirstScene, and then returns the code.
 */
using UnityEngine;
using LitJson;

public abstract class DynamicData<T> : IDynamicData 
{
    public string err_code;
    public string err_desc;

    public abstract void log();
    public abstract void test();

    public object parseFromRestfulAPI(string text)
	{
		if (HttpConfig.enableParseFromRestfulAPILog) {
			Debug.Log ("DynamicData.parseFromRestfulAPI " + text);
		}
		return JsonMapper.ToObject<T>(text);
	}

    public string getLog()
    {
        return err_code + "," + err_desc;
    }

    public ERROR_CODE getErrorCode()
    {
        OnCheckToken();
        // Convert.ToInt32 gives 0 for a null err_code and throws FormatException for non-numeric
        // text.
        return (ERROR_CODE)System.Convert.ToInt32(err_code);
    }

    private void OnCheckToken()
    {
        if(System.Convert.ToInt32(err_code) == (int)(ERROR_CODE.USER_FROM_MULTI_DEVICE_LOGIN))
        {  //當偵測到多次登入帳戶時
            UIMsgControl.s_UIMsgControl.setMsg("210139", false, (obj) =>
            {
                LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.FirstScene, 2f);
            }, false);
        }
    }
}

public class UIData
{
	public Vector3 pos;
	public bool active;
	public GameObject target;
}
