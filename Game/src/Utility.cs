using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using MsgPack;
using System.Text.RegularExpressions;
public class Utility {

    public static void enableCollider(GameObject o, bool enable)
    {
        if (o == null)
        {
            return;
        }

        SphereCollider c = o.GetComponent<SphereCollider>();
        c.enabled = enable;
    }
    public static GameObject findChild(GameObject pRoot, string pName)
    {
        // Transform.Find matches a direct child's name or a slash-separated path, so a nested
        // child needs a name like "Parent/Child".
        Transform trans = pRoot.transform.Find(pName);
        if (trans != null)
        {
            return trans.gameObject;
        }
        return null;
    }

    public static GameObject getChild(GameObject pRoot, int index)
    {
        return pRoot.transform.GetChild(index).gameObject;
    }

    public static int getChildCount(GameObject pRoot)
    {
        return pRoot.transform.childCount;
    }

    public static void setAlpha(GameObject obj, float alpha)
    {
        if (obj == null)
        {
            return;
        }

        // Alpha goes to obj and its direct children only; grandchildren keep their alpha, and
        // children without a SpriteRenderer are skipped.
        SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
        int count = Utility.getChildCount(obj);
        for (int i = 0; i < count; i++)
        {
            GameObject child = Utility.getChild(obj, i);
            SpriteRenderer childSr = child.GetComponent<SpriteRenderer>();
            if (childSr != null)
            {
                childSr.color = new Color(childSr.color.r, childSr.color.g, childSr.color.b, alpha);
            }
        }
    }

    public static float getAlpha(GameObject obj)
    {
        if (obj == null)
        {
            return 0f;
        }

        SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
        return sr.color.a;
    }

    public static void setScale(GameObject obj, float scale)
    {
        if (obj == null)
        {
            return;
        }
        Transform tr = obj.GetComponent<Transform>();
        tr.localScale = new Vector3(scale, scale, scale);
    }

    public static float getScale(GameObject obj)
    {
        if (obj == null)
        {
            return 1f;
        }

        Transform tr = obj.GetComponent<Transform>();
        // Returns only x, because setScale writes the same value to all three axes.
        return tr.localScale.x;
    }

    public static void setZoom(GameObject obj, float zoomRate)
    {
        // Multiplies the current x scale, so a scale of 2 with zoomRate 1.5 becomes 3 on every
        // axis; a null obj reads 1 and setScale then returns without changing anything.
        setScale(obj, getScale(obj) * zoomRate);
    }

    public static void swap(ref ArrayList l, ref ArrayList l2)
    {
        // Swaps which lists the two caller variables refer to; the contents of the lists are not
        // touched.
        ArrayList tempList = l;
        l = l2;
        l2 = tempList;
    }

    static private bool checkTouch(ref Vector3 pos)
    {
        // On iPhone this takes the first touch that began this frame, and elsewhere the left mouse
        // button pressed this frame; pos is left unchanged when the result is false.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    pos = touch.position;
                    return true;
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            pos = Input.mousePosition;
            return true;
        }

        return false;
    }

    static public GameObject touch2D(LayerMask Mask)
    {
        Vector3 pos = Vector3.zero;
        if (!checkTouch(ref pos))
        {
            return null;
        }
        // OverlapPoint uses only the x and y of the world point and returns a collider on the Mask
        // layers, or null.
        Collider2D _collider2D = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(pos), Mask);
        if (_collider2D)
        {
            return _collider2D.gameObject;
        }
        return null;
    }

    static public GameObject touch3D(int dis, LayerMask Mask)
    {
        Vector3 pos = Vector3.zero;
        if (!checkTouch(ref pos))
        {
            return null;
        }
        Ray pRay = Camera.main.ScreenPointToRay(pos);
        RaycastHit pRaycastHit;
        // dis is the ray length in world units, so anything farther away is not hit; hit.transform
        // is the Rigidbody's object when the collider has one.
        if (Physics.Raycast(pRay, out pRaycastHit, dis, Mask))
        {
            return pRaycastHit.transform.gameObject;
        }
        return null;
    }
	
	static public bool touch3DPos(LayerMask Mask, ref Vector3 touchPos)
	{
		Vector3 pos = Vector3.zero;
		if (!checkTouch(ref pos))
		{
			return false;
		}
		Ray pRay = Camera.main.ScreenPointToRay(pos);
		RaycastHit pRaycastHit;
		// Unlike touch3D, the ray has no length limit and the hit point is returned instead of the
		// object; touchPos changes only on a hit.
		if (Physics.Raycast(pRay, out pRaycastHit, float.PositiveInfinity, Mask))
		{
			touchPos = pRaycastHit.point;
			return true;
		}
		return false;
	}

    public static Vector3 toNGUIPos(Vector3 pos)
    {
        // Projects a world position through the main camera's viewport into the world space of the
        // object named "Camera", so UI placed there lines up with the world object.
        Vector3 viewportPos = Camera.main.WorldToViewportPoint(pos);
        Camera NGUICamera = GameObject.Find("Camera").GetComponent<Camera>();
        return NGUICamera.ViewportToWorldPoint(viewportPos);
    }

    public static UILabel getUILabel(string label)
    {
        // GameObject.Find only sees active objects, so the label object must be active.
        return GameObject.Find(label).GetComponent<UILabel>();
    }
    public static string getUILabelText(string label)
    {
        return getUILabel(label).text;
    }
    public static void setUILabelText(string labelName, string text)
    {
        UILabel label = getUILabel(labelName);

        if (label != null)
        {
            label.text = text;
        }  
    }
    public static void setUILabelText(string labelName, int value)
    {
        UILabel label = getUILabel(labelName);

        if (label != null)
        {
            label.text = System.Convert.ToString(value);
        }  
    }

    public static UILabel getUILabel(GameObject obj)
    {
        return obj.GetComponent<UILabel>();
    }
    public static string getUILabelText(GameObject obj)
    {
        return getUILabel(obj).text;
    }
    public static void setUILabelText(GameObject obj, string text)
    {
        UILabel label = getUILabel(obj);

        if (label != null)
        {
            label.text = text;
        }  
    }

    public static void setUILabelSize(GameObject obj, int fontSize)
    {
        UILabel label = getUILabel(obj);

        if (label != null)
        {
            label.fontSize = fontSize;
        }
    }

    public static void setUILabelText(GameObject obj, int value)
    {
        UILabel label = getUILabel(obj);

        if (label != null)
        {
            label.text = System.Convert.ToString(value);
        }  
    }
    public static void initAllButton(UIEventListener.VoidDelegate v)
    {
        // find all the buttons defined by current level
        GameObject[] all_btns = GameObject.FindGameObjectsWithTag("btn");
        
        foreach (GameObject btn in all_btns)
        {
            //add script to do the callback function
            UIEventListener listener = btn.GetComponent<UIEventListener>();

            if(listener == null)
            {
                listener = btn.AddComponent<UIEventListener>();
            }

            // onClick is assigned rather than added to, so calling this again replaces each
            // button's handler with v; the collider and sound components are added only when they
            // are missing.
            listener.onClick = v;

            //add box collider for the button
            BoxCollider _bc = btn.GetComponent<BoxCollider>();

            if (_bc == null)
            {
                // NGUITools.AddWidgetCollider fits a BoxCollider to the widget's bounds.
                NGUITools.AddWidgetCollider(btn);
            }

            //add the sound effect for the button
            UIPlaySound _ups = btn.GetComponent<UIPlaySound>();

            if (_ups == null)
            {
                _ups = btn.AddComponent<UIPlaySound>();
            }
        }        
    }

    public static void OnAudioRead(float[] data)
    {
        for (int i = 0; i < data.Length; ++i)
        {
        }
    }

    private static Dictionary<AudioClip, int> audioPositions;
    public static void OnAudioSetPosition(int newPosition)
    {
    }

	public static Vector3 addRandomXZOffset(Vector3 pos, float offset)
	{
        // Float Random.Range includes both ends, so an offset of 2 moves x and z each by a value
        // in [-2, 2], while y stays the same.
        return new Vector3(pos.x + Random.Range(-offset, offset), pos.y, pos.z + Random.Range(-offset, offset));
	}

	public static int getRandom(int min, int max)
	{
		// Integer Random.Range excludes max, so getRandom(1, 4) returns 1, 2 or 3.
		return Random.Range(min, max);
	}

	public static int getRandom(string randomStr)
	{
		string[] array = randomStr.Split(' ');
		// Picks one space-separated token at random, so "5 10 20" returns 5, 10 or 20; a double
		// space creates an empty token, and Convert.ToInt32 throws on it.
		return System.Convert.ToInt32(array[Random.Range(0, array.Length)]);
	}

	public static void enableBtn(GameObject btn, bool enabled)
	{
		UIButton uiBtn = btn.GetComponent<UIButton>();

		uiBtn.isEnabled = enabled;
	}

	public static void enableBtn(string btnName, bool enabled)
	{
		enableBtn(GameObject.Find(btnName), enabled);
	}

    public static List<E> shuffleList<E>(List<E> inputList)
    {
        List<E> randomList = new List<E>();

        System.Random r = new System.Random();
        int randomIndex = 0;
        // Each pass moves a random remaining element into the result, so the caller's list ends up
        // empty and the returned list holds the same items in random order.
        while (inputList.Count > 0)
        {
            randomIndex = r.Next(0, inputList.Count); //取出亂數索引值的意思
            randomList.Add(inputList[randomIndex]); //將亂數吏的編號，加入記錄。
            inputList.RemoveAt(randomIndex); //從原List中移除被亂數到的元素。
        }

        return randomList;
    }

    public static ArrayList shuffleList(ArrayList inputList)
    {
        ArrayList randomList = new ArrayList();

        System.Random r = new System.Random();
        int randomIndex = 0;
        while (inputList.Count > 0)
        {
            randomIndex = r.Next(0, inputList.Count); //取出亂數索引值的意思
            randomList.Add(inputList[randomIndex]); //將亂數吏的編號，加入記錄。
            inputList.RemoveAt(randomIndex); //從原List中移除被亂數到的元素。
        }

        return randomList;
    }

    public static ArrayList randomNumbers(int max)
    {
        ArrayList l = new ArrayList();
        System.Random number = new System.Random();
        
        int index = number.Next(1, max + 1);
        l.Add(index);

        // After one first draw in 1..max there are 10*max+1 more draws, and only values not seen
        // before are kept; the result is in draw order and may miss some values. For max 3 there
        // are 31 more draws.
        for (int i = 0; i <= 10 * max; i++)
        {
            index = number.Next(1, max + 1);

            if (!l.Contains(index))
            {
                l.Add(index);
            }
        }

        return l;
    }
	
	public static void initSamsungSPen()
	{
		GameObject camera = GameObject.Find("UI Root/Camera");

		if (camera != null) {
			// Adds another CameraSetup every time this runs, as long as "UI Root/Camera" exists.
			camera.AddComponent<CameraSetup>();
		}
	}

    public static bool checkJsonValid(string json)
    {
        // Matches only the exact text "id":"null" with no spaces, so a numeric id or other spacing
        // passes.
        if (json.IndexOf("\"id\":\"null\"") != -1)
        {
            return false;
        }

        return true;
    }

    public static bool regexMatch(string regex, string str)
    {
        Regex reg = new Regex(regex);
        Match m = reg.Match(str);
        return m.Success;
    }

    public static object[] StringToArray ( string input, string separator, System.Type type )
    {
        // Splits on any single character of separator, drops empty parts and converts each one, so
        // "1,,2" with typeof(int) gives boxed 1 and 2.
        string[] parts = input.Split(separator.ToCharArray(),System.StringSplitOptions.RemoveEmptyEntries);
        object[] results = new object[parts.Length];

        for (int i = 0; i < parts.Length; i++)
        {
            results[i] = System.Convert.ChangeType(parts[i] , type);
        }

        return results;
    }

    //使用範例 : Utility.callFunction(instanceOfClass, "OnMessage,number");
    //第一個參數和第二個參數要今天前準備好的 ( Object instance & String input )
    //單一參數的方法會直接找到 function OnMessage 也需要給他 function 要吃的參數
    //例如 OnMessage( string str ) 或 OnMessage(int number)
    //多個參數的方法需用逗點隔開所有參數，第一個參數為 Function 名稱
    //例如 OnMessage(string str , int number)，則呼叫時 Utility.callFunction(instanceOfClass, "OnMessage,123,string");
    //但這個秘技無法辨識 string 格式，需要經過轉換的才行
    //比如 OnMessage(bool yoyo,string str , int number) 會轉為 Utility.callFunction(instanceOfClass, "OnMessage,true,123,string");
    //另外事注意若參數為陣列會無法 parase
    public static void callFunction( object classRef, string input)
    {
        // Text before the first comma is the method name, so "OnMessage,a,b" calls OnMessage("a",
        // "b"). With no comma, paraIndex is -1 and value is the whole string, but it is unused,
        // and the method is invoked with null arguments.
        int paraIndex = input.IndexOf(",");
        string methodName = input;
        if(paraIndex!=-1) methodName = input.Substring(0,paraIndex);
        string value = input.Substring(paraIndex + 1);


        System.Type type = classRef.GetType();
        // GetMethod finds public methods only and throws AmbiguousMatchException when the name is
        // overloaded.
        MethodInfo method = type.GetMethod(methodName);
        object[] inputParas = null;
        if (paraIndex != -1)
        {
            // The arguments stay strings, and Invoke throws ArgumentException if a parameter
            // cannot take a string.
            inputParas = StringToArray(value, ",", typeof(string));
        }
        method.Invoke(classRef , inputParas);
    }


    /// <summary> 當回傳的 api為使用msgPack後的結果時，此method可以印出被解讀後的結果
    ///       用途為確認結果是否為網頁上的結果
    ///使用方式為
    ///1.於 httpResponseCallback 貼上
    ///string byteString = httpRes.json.Substring("\"{apiName}\": \"".Length, httpRes.json.Length - "\"".Length - "\"{apiName}\": \"".Length);
    ///printApiResultToJson(byteString);
    ///
    ///2.將byteString傳入此method即可
    /// </summary>
    /// <param name="text"></param>
    public static void printApiResultToJson(string text)
    {
        // text must be Base64 of a MessagePack-packed string; invalid Base64 throws
        // FormatException.
        byte[] bytes = System.Convert.FromBase64String(text);
        ObjectPacker packer = new ObjectPacker();
        //Unpack the data
        string unPackedData = packer.Unpack<string>(bytes);
        Debug.Log(unPackedData);
    }

    public static string StringToUnicode(string srcText)
    {
        string dst = "";
        char[] src = srcText.ToCharArray();
        for (int i = 0; i < src.Length; i++)
        {
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(src[i].ToString());
            string unicodeString = string.Format("\\u{0:X2}{1:X2}", bytes[1], bytes[0]);

            dst += unicodeString;
        }

        return dst;
    }

    public static string UnicodeToString(string srcText)
    {
        string dst = string.Empty;
        string src = srcText;

        // Reads six characters at a time and keeps the four hex digits after the two-character
        // prefix; any leftover characters that do not make a full group of six are ignored.
        int len = srcText.Length / 6;

        for (int i = 0; i <= len - 1; i++)
        {
            string str = string.Empty;
            str = src.Substring(0, 6).Substring(2);
            src = src.Substring(6);
            byte[] bytes = new byte[2];
            bytes[1] = byte.Parse(int.Parse(str.Substring(0, 2), System.Globalization.NumberStyles.HexNumber).ToString());
            bytes[0] = byte.Parse(int.Parse(str.Substring(2, 2), System.Globalization.NumberStyles.HexNumber).ToString());

            dst += System.Text.Encoding.Unicode.GetString(bytes);
        }

        return dst;
    }

    public static void spendTime(string label)
    {
        // Times a single GameObject.Find of label using DateTime.Now ticks and logs the start, end
        // and difference in milliseconds.
        System.DateTime currentTime = System.DateTime.Now;

        System.TimeSpan t = new System.TimeSpan(currentTime.Ticks);
        long Timestamp1 = System.Convert.ToInt64(t.TotalMilliseconds);
 
        Debug.Log("StartTime:" + Timestamp1);

		GameObject obj = GameObject.Find(label);

        currentTime = System.DateTime.Now;
        t = new System.TimeSpan(currentTime.Ticks);
        long Timestamp2 = System.Convert.ToInt64(t.TotalMilliseconds);
        Debug.Log("EndTime:" + Timestamp2);
        Debug.Log("SpendTime:" + (Timestamp2 - Timestamp1) + "ms");
    }

    public static string getRandomString(int size, bool lowerCase)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        System.Random random = new System.Random();
        char ch;
        for (int i = 0; i < size; i++)
        {
            // Floor(26 * [0,1) + 65) falls in 65..90, which is 'A' to 'Z'; lowerCase turns the
            // result into 'a' to 'z'.
            ch = System.Convert.ToChar(System.Convert.ToInt32(System.Math.Floor(26 * random.NextDouble() + 65)));
            builder.Append(ch);
        }
        if (lowerCase)
            return builder.ToString().ToLower();

        return builder.ToString();
    }

    public static string getPlatform()
    {
        RuntimePlatform pf = Application.platform;

        if (pf == RuntimePlatform.IPhonePlayer)
        {
            return "ios";
        }

        if (pf == RuntimePlatform.Android)
        {
            return "android";
        }

        // Every platform other than iPhone and Android, including the editor, reports "samsung".
        return "samsung";
    }
}
