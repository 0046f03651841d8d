/*
 * Static settings that pick the server base from ServerMode. apiURL appends the API folder to that
 * base, and downloadURL returns the base alone. The remaining flags switch individual debug logs
 * on or off.
 */
using UnityEngine;

public class HttpConfig{
	/// <summary>
	/// Read from the environment on every access, falling back to the built-in default when the
	/// variable is unset.
	/// </summary>
	private static string m_OfficialServer { get { return System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "https://official.example/"; } }
	private static string m_TestServer = "https://test.example/";
	private static string m_Development_server="http://203.0.113.10/TheChurchSp/";                    //开发端URL
	private static string m_apiPath = "api/";

    /// <summary>
    /// 取得目前API完整Url
    /// </summary>
	public static string apiURL
	{
		get
		{
			if (ServerMode == ServerState.OfficialServer) 
			{
				return m_OfficialServer + m_apiPath;
			}
			else if (ServerMode == ServerState.TestServer) 
			{
				return m_TestServer + m_apiPath;
			}
			else if(ServerMode == ServerState.Developmen)
			{
				return m_Development_server + m_apiPath;
			}
			// Any mode not matched above falls back to the official server. For example,
			// TestServer yields the test base followed by "api/".
			return m_OfficialServer + m_apiPath;
		}
	}

    /// <summary>
    /// 取得目前Server TreasurePic的路敬
    /// </summary>
	public static string downloadURL
	{
	    get
	    {
            if (ServerMode == ServerState.OfficialServer)
	        {
	            return m_OfficialServer;
	        }
            else if (ServerMode == ServerState.TestServer)
	        {
	            return m_TestServer;
	        }
            else if (ServerMode == ServerState.Developmen)
            {
                return m_Development_server;
            }
	        return m_OfficialServer;
	    }
	}

	public enum ServerState
	{
		OfficialServer,
		TestServer,
		Developmen,
	}

	public static ServerState ServerMode = ServerState.OfficialServer;
	public static bool enableResultLog = false;
	public static bool enableBotLog = false;
	public static bool enableParseFromRestfulAPILog = false;
	public static bool enablePostInfoLog = false;
	public static bool enableProcessResponse = false;
}
