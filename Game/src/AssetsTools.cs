using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
public class AssetsTools
{
    private System.Collections.ArrayList infoall = new System.Collections.ArrayList();

    /// <summary>
    /// Private, so the only instance is the one built by the static field below, and the
    /// constructor also stores itself in that field.
    /// </summary>
    private AssetsTools()
    {
        s_AssetsTools = this;
    }

    /// <summary>
    /// 引用
    /// </summary>
    public static AssetsTools s_AssetsTools = new AssetsTools();

    /// <summary>
    /// 获取本地路径
    /// </summary>
    /// <returns></returns>
    private string getLocalPath()
    {
        return Application.persistentDataPath;
    }

    //创建指定文件到持久化目录下
    public void CreateAssetsFile(WWW w, string name, Action<bool> callback)
    {
        // Only format, I/O and access errors report false; any other exception leaves the method
        // without calling the callback.
        try
        {
            Debug.Log(name); //按要求去创建文件

            byte[] bytes = w.bytes;

            int filelenth = bytes.Length;
            Stream sw;
            FileInfo systemFileInfo = new FileInfo(getLocalPath() + "//" + name);
            sw = systemFileInfo.Create();
            sw.Write(bytes, 0, filelenth);
            sw.Close();
            sw.Dispose();
            callback(true);
        }
        catch (System.FormatException ex)
        {
            callback(false);
        }
        catch (IOException ex)
        {
            callback(false);
        }
        catch (UnauthorizedAccessException ex)
        {
            callback(false);
        }
    }

    /// <summary>
    /// 加载整体文件夹目录
    /// </summary>
    /// <param name="name"></param>
    /// <param name="Callback"></param>
    /// <returns></returns>
    public IEnumerator LoadAssetslFromLocal(string name, Action<WWW> Callback)
    {
        string bundlepath = null;
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            bundlepath = "file:///" + getLocalPath() + "/" + name;
        }
        else //如果是在ios，android上
        {
            bundlepath = "file:///" + getLocalPath() + "/" + name;
        }
        // The caller must run this with StartCoroutine, because the callback only fires after the
        // yield resumes once loading ends.
        WWW w = new WWW(bundlepath);
        //等待www对象的数据加载完成
        yield return w;
        Callback(w); //将加载下来的www赋值给外部传来委托的参数
    }
}
