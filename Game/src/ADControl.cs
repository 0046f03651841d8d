/*
 * Fetches marquee text, broadcast text, pray notices and broadcast image paths through HttpCache
 * and keeps them in public lists that other components read. Start wires itself into the ADMarquee
 * and PrayListMarquee it finds by object name and then starts two request chains. The first
 * fetches marquee text and, on success, broadcast text appended to the same list, then raises
 * getMarqueebool for ADChange. The second fetches image paths, downloads the textures and calls
 * ResetContet, which may open the system notice. A coroutine refreshes PrayList every 60 seconds,
 * and each list is cleared when its request is sent and filled only when the response callback
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ADControl : MonoBehaviour {

    public ADMarquee m_ADMarquee;
    public PrayListMarquee m_PrayListMarquee;
    public UIBroadcast m_UIBroadcast;

    /// <summary>
    /// Raised here once broadcast text has been appended; ADChange polls it, clears it and raises
    /// it again after showing each item.
    /// </summary>
    public bool getMarqueebool;

    public List<string> MarqueeList = new List<string>();
    public List<string> PrayList = new List<string>();

    public List<string> BroadcastImageList = new List<string>();
    public List<Texture2D> WebTexturList = new List<Texture2D>();

    string webTexturePath = string.Empty;
    // Use this for initialization
    void Start ()
    {
        // Base path prefixed to each image source taken from the broadcast response.
        webTexturePath = HttpConfig.downloadURL;

        if ( m_ADMarquee == null )
        {
            m_ADMarquee = GameObject.Find( "Label_AD" ).GetComponentInParent<ADMarquee>();
            // Sets the back-reference so the marquee reads this component's MarqueeList.
            m_ADMarquee.m_ADControl = this;
        }

        if ( m_PrayListMarquee == null )
        {
            m_PrayListMarquee = GameObject.Find( "Panel_prayList" ).GetComponent<PrayListMarquee>();
            m_PrayListMarquee.m_ADControl = this;
        }
        
        GetMarqueeContent();
        GetBroadcastImageApi();
        
        StartCoroutine("OnAutoPrayQuery");
    }

    IEnumerator OnAutoPrayQuery()
    {
        while (true)
        {
            // The pray marquee is reset before each request, and the 60-second wait counts from
            // sending the request, not from the response.
            m_PrayListMarquee.resetAll();
            GetPrayList();
            yield return new WaitForSeconds(60);       
        }
    }

    /// <summary>
    /// 重新獲取祈福通知
    /// </summary>
    public void GetPrayList()
    {
        PrayList.Clear();
        PGetPrayNameList dynInfo = new PGetPrayNameList();
        // Asks for 5 rows from id 0 in the current language; the id returned in the response is
        // kept in PlayerData.
        dynInfo.last_pray_id = 0;
        dynInfo.previous_row_count = 5;
        dynInfo.language = DataLanguage();

        Singleton<HttpCache>.Instance.request( HttpRequestInfoTYPE.GetPrayNameList , dynInfo , delegate( HttpRequestInfoTYPE type , IDynamicData obj )
        {
            GetPrayNameList mData = obj as GetPrayNameList;

            foreach ( string s in mData.pray_name_list )
            {
                // Each name is wrapped in NGUI color markup closed by [-] and followed by a
                // localized text.
                PrayList.Add( "[ffff00]" + s + "[-]" + Localization.Get( "210143" ) );
            }

            PlayerData.s_PlayerData.lastprayid = mData.last_pray_id;
        } );
    }

    /// <summary>
    /// 拿取敬叩通知
    /// </summary>
    public void GetNotification()
    {
        PrayList.Clear();
        PGetNotification dynInfo = new PGetNotification
    {
        last_id = -1 ,
        max_return = 5
    };

        Singleton<HttpCache>.Instance.request( HttpRequestInfoTYPE.GetNotification , dynInfo , delegate( HttpRequestInfoTYPE arg1 , IDynamicData arg2 )
       {
           GetNotification mData = arg2 as GetNotification;
           // Fills the same PrayList: type 0 entries get the same text as pray names, type 1
           // entries also get the badge name for their value, and other types are skipped.
           for ( int i = 0 ; i < mData.content.Length ; i++ )
           {
               if ( mData.content[i].type == 0 )
               {
                   PrayList.Add( "[ffff00]" + mData.content[i].nickname + "[-]" + Localization.Get( "210143" ) );
               }
               else if ( mData.content[i].type == 1 )
               {
                   PrayList.Add( "[ffff00]" + mData.content[i].nickname + "[-]" + Localization.Get( "210169" ) + BadgeName( mData.content[i].value ) );
               }
           }
           
       } );
    }

    /// <summary>
    /// Levels 1 to 10 map to ten consecutive localization keys; any other level, including 0 or a
    /// negative value, returns the level-1 text.
    /// </summary>
    public string BadgeName( int BadgeLevel )
    {
        if( BadgeLevel == 1 )
        {
            return Localization.Get( "201064" );
        }
        else if ( BadgeLevel == 2 )
        {
            return Localization.Get( "201065" );
        }
        else if ( BadgeLevel == 3 )
        {
            return Localization.Get( "201066" );
        }
        else if ( BadgeLevel == 4 )
        {
            return Localization.Get( "201067" );
        }
        else if ( BadgeLevel == 5 )
        {
            return Localization.Get( "201068" );
        }
        else if ( BadgeLevel == 6 )
        {
            return Localization.Get( "201069" );
        }
        else if ( BadgeLevel == 7 )
        {
            return Localization.Get( "201070" );
        }
        else if ( BadgeLevel == 8 )
        {
            return Localization.Get( "201071" );
        }
        else if ( BadgeLevel == 9 )
        {
            return Localization.Get( "201072" );
        }
        else if ( BadgeLevel == 10 )
        {
            return Localization.Get( "201073" );
        }

        return Localization.Get( "201064" );
    }

    /// <summary>
    /// 重新獲取跑馬燈內容
    /// </summary>
    public void GetMarqueeContent()
    {
        MarqueeList.Clear();
        PMarquee dynInfo = new PMarquee();
        dynInfo.language = DataLanguage();
        Singleton<HttpCache>.Instance.request( HttpRequestInfoTYPE.Marquee , dynInfo , delegate( HttpRequestInfoTYPE type , IDynamicData obj )
         {
             Marquee mData = obj as Marquee;
             var tempStr = mData.marquee;
             // A null marquee string yields no entries, and "A|B" yields "A" then "B".
             string[] tmp = tempStr == null ? new string[0] : tempStr.Split( '|' );
             
             foreach ( string s in tmp )
             {
                 MarqueeList.Add( s );
             }

             // Entries are added before the error check, but broadcast text is requested only on
             // success, so in this chain the broadcast entries land after the marquee entries.
             if ( mData.getErrorCode() == ERROR_CODE.SUCCESS )
             {
                 GetBroadcastContent();
             }
         } );
    }

    /// <summary>
    /// 獲取系統廣播
    /// </summary>
    public void GetBroadcastContent()
    {
        // Sends the same Broadcast request type as GetBroadcastImageApi; this method reads the
        // text and that one reads the images.
        PBroadcast dynInfo = new PBroadcast();
        dynInfo.language = DataLanguage();

        Singleton<HttpCache>.Instance.request( HttpRequestInfoTYPE.Broadcast , dynInfo , delegate( HttpRequestInfoTYPE type , IDynamicData obj )
         {
             Broadcast mData = obj as Broadcast;
             var DoStr = mData.broadcast_content;
             if ( DoStr == null )
             {
                 // Without broadcast text the method returns before raising getMarqueebool, so
                 // ADChange is not started from here.
                 return;
             }
             string[] DoTmp = DoStr.Split( '|' );

             foreach ( string s in DoTmp )
             {
                 MarqueeList.Add( s );
             }

             if ( mData.getErrorCode() == ERROR_CODE.SUCCESS )
             {
                 getMarqueebool = true;
             }
         } );
    }

    /// <summary>
    /// 獲取系統公告圖片路徑
    /// </summary>
    public void GetBroadcastImageApi()
    {
        BroadcastImageList.Clear();
        PBroadcast dynInfo = new PBroadcast();
        dynInfo.language = DataLanguage();

        Singleton<HttpCache>.Instance.request( HttpRequestInfoTYPE.Broadcast , dynInfo , delegate( HttpRequestInfoTYPE type , IDynamicData obj )
         {
             Broadcast mData = obj as Broadcast;
             if ( mData.broadcast_image != null )
             {
                 for ( int i = 0 ; i < mData.broadcast_image.Length ; i++ )
                 {
                     BroadcastImageList.Add( webTexturePath + mData.broadcast_image[i].source );
                 }
             }

                 // Runs whether or not images came back, so an empty response falls through to the
                 // bundled texture.
                 GetBroadcastImage();
         } );
    }

    public void GetBroadcastImage()
    {
        WebTexturList.Clear();
        if( BroadcastImageList.Count == 0 )
        {            
            // With no image paths, one texture loaded from Resources stands in, and the notice
            // check runs at once.
            WebTexturList.Add( Resources.Load( "Texture/02-honor" ) as Texture2D );
            ResetContet();
        }
        else if ( BroadcastImageList.Count != 0 )
        {
            for ( int i = 0 ; i < BroadcastImageList.Count ; i++ )
            {
                // Each download callback adds its texture and calls ResetContet, so textures are
                // added in the order the callbacks run, which need not match BroadcastImageList.
                HttpRequestUtil.instance.GetTexture( BroadcastImageList[i] , delegate( Texture2D obj ) 
                 {
                     WebTexturList.Add( obj );
                     ResetContet();
                 } );
            }
        }
    }

    public void ResetContet()
    {

        // Acts only when PlayerData.ResetDate returns true. The notice prefab is added under
        // AnchorCenter the first time and reused after that, and AddBroadcast(0) is called only if
        // a texture is present.
        if ( PlayerData.s_PlayerData.ResetDate() )
        {
            if (m_UIBroadcast == null)
            {
                m_UIBroadcast = NGUITools.AddChild( GameObject.Find( "AnchorCenter" ) , Resources.Load( "Prefab/UI/UISystemNotice" ) as GameObject ).GetComponent<UIBroadcast>();
                m_UIBroadcast.m_ADControl = this;
                if ( WebTexturList.Count != 0 )
                {
                    m_UIBroadcast.AddBroadcast( 0 );
                }
            }
            // Stores today's date as a short-date string in the current culture's format.
            PlayerData.s_PlayerData.FirstTime = System.DateTime.Now.ToString( "d" );
        }
    }

    public string DataLanguage()
    {
        // Maps the three recognized Localization.language names to request codes; any other
        // language sends "en".
        if( Localization.language == "English" )
        {
            return "en";
        }
        else if ( Localization.language == "繁體中文" )
        {
            return "tw";
        }
        else if ( Localization.language == "简体中文" )
        {
            return "cn";
        }

        return "en";
    }
}
