/*
 * Shared type declarations with no behaviour: game-wide enums for error codes, request types,
 * build platforms and options; data interfaces; LitJson's internal member metadata and conversion
 * delegates; tween condition enums; and state-machine and rule-interpreter interfaces. Most enums
 * carry explicit numeric values, so comparisons and casts depend on those numbers, not on
 * declaration order.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

/// <summary>
/// Codes are grouped by hundreds with gaps (106, 109 and others are absent); casting an unlisted
/// integer still yields an ERROR_CODE value, just one with no name.
/// </summary>
public enum ERROR_CODE
{
    SUCCESS = 0,
    ACCOUNT_EXIST = 101,
    ACCOUNT_NOT_EXIST = 102,
    REGISTER_FAIL = 103,
    LOGIN_FAIL = 104,
    ACCOUNT_OR_PASSWORD_FAIL = 105,
    FROZEN_ACCOUNT = 107,
    ROLE_STATUS_NOT_VALID = 108,
    ACCOUNT_TOO_LONG = 110,
    CHURCH_NAME_EXIST = 121,
    CHURCH_DATA_NOT_EXIST = 122,
    REPEAT_INTRODUCTION = 123,
    CHURCH_LEVELUP_FAIL = 124,
    REJECT_JOIN_CHURCH = 125,
    DAILY_DATA_NOT_EXIST = 131,
    DAILY_DATA_NOT_INIT = 132,
    NICK_NAME_NOT_EXIST = 140,
    NICK_NAME_IS_IN = 141,
    FRIEND_NAME_NOT_EXIST = 142,

    TOKEN_ERROR_OR_EXPIRE = 901,
    SYSTEM_ERROR = 902,
    ACCESS_DATA_ERROR = 903,
    INPUT_DATA_FIELD_ERROR = 904,
    INPUT_DATA_FORMAT_ERROR = 905,
    USER_FROM_MULTI_DEVICE_LOGIN = 906
}

public interface IStaticData
{
    int id { get; set; }
}

/// <summary>
/// Implementers turn a text into an object through parseFromRestfulAPI and expose the outcome as an
/// ERROR_CODE through getErrorCode.
/// </summary>
public interface IDynamicData
{
    void log();
    void test();
    System.Object parseFromRestfulAPI(string text);
    ERROR_CODE getErrorCode();
}

public interface ILoadPatch
{
    void update();
}

public enum BuildPlatform
{
    WebPlayer = 0,
    Standalones = 1,
    IOS = 2,
    Android = 3,
    WP8 = 4,
    WebGL = 5
}

/// <summary>
/// Values are not in declaration order: DeleteMsg (223051) sits before BuyStoreItem (223017), so
/// sort or range-check by value, not by position; every value is distinct.
/// </summary>
public enum HttpRequestInfoTYPE
{
    RegisterAccount = 223002,
    AccountLogin = 223003,
    PasswordUpdate = 223004,
    BindSocialNetworkAccount = 223005,
    SetLang = 223006,
    GetMemberInfo = 223007,
    SetCharacterName = 223008,
    SetCareer = 223009,
    RankCharacter = 223010,
    SetAvatar = 223011,
    SearchCharacter = 223012,
    SetMedal = 223013,
    SendMsg = 223014,
    GetMsgInbox = 223015,
    SetMsgRead = 223016,
    GetCharacter = 223022,
    SetCharacter = 223023,

    DeleteMsg = 223051,

    BuyStoreItem = 223017,
    GetCharacterInventory = 223018,
    DedicateTreasury = 223019,
    GetPrayersByChurch = 223033,
    Pray = 223034,
    PrayCare = 223035,
    SetNotification = 223044,
    GetNotification = 223045,
    GetWorship = 223046,
    Broadcast = 223047,
    Marquee = 223048,
    Chat = 223049,
    GetChat = 223050,
    GetPrayNameList = 223052,
    GetFriendList = 223053,
    NewFriend = 223054,
    DeleteFriend = 223055,
    GetPrayerListByNickname = 223056,
    SavePersonalInfo = 223057,
    GetPersonalInfo = 223058,
    MedalRank = 223059,


    MtGetKey = 223080,
    MtSetHighestScore = 223081,
    MtGetFriendScore = 223082
}

public enum OptionType
{
    Music = 0,
    Sound = 1,
    PushNotification = 2,
    Version = 3,
    Lang = 4
}



/////////////////////////////////////////////////////////////////////////////////////////////////////////////////


namespace LitJson
{
  using System.Collections.Generic;
  using System.Reflection;
  using System;

  /// <summary>
  /// Describes one member for reflection-driven mapping; IsField tells whether Info is to be
  /// handled as a field or as a property.
  /// </summary>
  internal struct PropertyMetadata
  {
    public MemberInfo Info;
    public bool       IsField;
    public Type       Type;
  }

  /// <summary>
  /// Each converter has an untyped internal form and a typed public form; the typed one takes a
  /// TJson input and returns a TValue.
  /// </summary>
  internal delegate object ImporterFunc (object input);
  public delegate TValue ImporterFunc<TJson, TValue> (TJson input);

  /// <summary>
  /// Exporters receive the object and the JsonWriter to emit into; the public form is typed by T,
  /// the internal one takes object.
  /// </summary>
  public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
  internal delegate void ExporterFunc (object obj, JsonWriter writer);
  public delegate IJsonWrapper WrapperFactory ();

  internal enum Condition
  {
    InArray,
    InObject,
    NotAProperty,
    Property,
    Value
  }
}


/////////////////////////////////////////////////////////////////////////////////////////////////////////////


namespace AnimationOrTween
{
    /// <summary>
    /// Values mirror Direction: -1 pairs with Reverse and 1 with Forward, while 0 means no
    /// disabling.
    /// </summary>
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// Whether the object should become active or inactive when the tween finishes.
    /// </summary>

    public enum EnableCondition
    {
        DoNothing = 0, // The object's active state is not modified
        EnableThenPlay = 1, // The tweeners will be force-enabled, guaranteeing that the tween will play
        IgnoreDisabledState = 2, // The enabled state check is completely ignored -- doesn't change the state or check it
    }

    /// <summary>
    /// Tween playback direction.
    /// </summary>

    public enum Direction : int
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}

/////////////////////////////////////////////////////////////////////////////////////////////////////////////


namespace StateMachine
{
    /// <summary>
    /// The method is generic per call, so one listener can observe machines with different state
    /// types.
    /// </summary>
    public interface IOnStateChanged
    {
      void OnStateChanged<T>(State<T> previousState, State<T> nextState);
    }
}


/////////////////////////////////////////////////////////////////////////////////////////////////////////////

namespace StateMachine.Rules.Interpreter
{
  public interface IEvent
  {
    string Name { get; set; }
    object Context { get; set; }
    string DataExpression { get; set; }
    bool IsTriggered { get; set; }
  }

  public interface IOnEvent
  {
    void OnEvent(IEvent eventObject);
  }

  /// <summary>
  /// A transition refers to its target by rule name, not by an IRule reference.
  /// </summary>
  public interface ITransition
  {
    string TargetRuleName { get; }
    ITransitionEvent Event { get; }

    List<IEvent> DataEvents { get; }
  }

  /// <summary>
  /// Callers choose the payload type at the call site through T.
  /// </summary>
  public interface ITransitionEvent
  {
    T GetEventData<T>();
  }

  public interface IRule
  {
    string Name { get; }
    List<ITransition> Transitions { get; }
    List<IEvent> DataEvents { get; }
  }
}
