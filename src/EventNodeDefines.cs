using System;
using UnityEngine;

internal delegate void GlobalCallback();

//------------------------- node -------------------
public enum EventNodeType : int
{
    None,
    Activate,
    Destroy,
    Trigger,
    Transform,
    SendMessage,
    Sound,
    Query,
    Collider,
    CharacterControl,
    Random,
    Delay,
    Binder,
    Memo,
    Occlusion,
    PointCamera,
    Item,
    Effect,
    MonologueMessageBar,
    CutScene,
    ScreenFader,
    LightController,
    FriendlyPoint,
    InGameCaption,
	QTE,
	Animation,
	CheckQTE,
	FailedQTE,
	AmbienceAudio,
	Vibration,

	Max
}

public enum EventHandleType
{
    None,
    OnTrigger,
    OnCollision,
    OnAwake,
    End,
    Break,
    Async,

	Max
}

// which type of object used as target
public enum EventTargetObjectType
{
    Parent,
    Self,
    GameObject,
    GameManager,
    MainCamera,
    PointCamera,
    CollisionObject,
    Player,
    HeeMin,
    SungA,
    JiHyeon,
    SoYoung,
    BonGu,
    DalSu,
	CinemaAssets,
	WomanHead,
	MinJi,

    Max
}

// coordinate type
public enum EventCoordinateType
{
    LocalDeltaCoordinate,   // add my coordinate
	LocalCoordinate,        // as local coordinate
	WorldDeltaCoordinate,   // add my world coordinate
	WorldCoordinate,        // as world coordinate
	TriggerDeltaCoordinate, // add triggered object's coordinate
	PlayerCoordinate,       // distance from player
	CameraCoordinate,       // distance from main camera
    CameraCoordinateY,       // distance from main camera y axis

    Max
}

// transform coordinate type
public enum EventTransformType
{
    Position,
    Rotation,
    Scale,

    Max
}


//-------------------------- each node's specific arguments ----------------

public enum EventQueryType
{
    SendMessage,            // is receiver responed to message?
    IsObjectActived,		// is object activated?
    IsObjectDisabled,
	IsLightTurnOn,			// is light turned on sences?
	HasItem,				// is item picked?
	IsObjectInsideScreen,	// is object inside screen?
    IsBindedObject,         // is object binded bind points
	IsLighterTurnOn,		// is lighter turned on speces?
	Distance,               // distance from my oobject to target oobject
	Position,				// getting postion of target oobject
	Rotation,				// getting rotation of target oobject
	IsMainCameraView,		// is player in main camera's view points?
	IsSaveEnable,			// save enable
	TriggerState,			// getting trigger state of my object a boolean value type
	IsFriendlyBiggerThen,   // friendly point value check
    HasDocument,            // real world documnet check
    HasItemQuantity,        // item quantity check
    IsDifficultyOverThen,   // game difficulty over then
    IsReplay,               // is this game replay?
    HasThisMagicPen,        // is this same magic pen?
    IsDoorOpened,           // is door open state?
    IsBreathless,           // is breathless?
    IsObserverCameraView,   // is player is in observer's view sight?
    CompareFloor,			// 주인공과 NPC가 같은 층에 있는지 확인한다.
	IsSubScenario,
	IsEnabledSubScenario, //선택 사항 제어 On/Off	
	Max
}

public enum EventSoundType
{
    TwoD,
    ThreeD_TargetObj,
    ThreeD_Position,
    Music,
    Stop,
    StopMusic,
	Max
}

public enum EventItemType
{
    AddItem,
    RemoveItem,
    AddMail,
    AddDocument,

    Max
}

public enum EventVoiceType
{
    Play,
    Stop,

	Max
}

public enum EventEffectType
{
    Play,
    Stop,
	Pause,

	Max
}

public enum EventScreenFadeType
{
    FadeIn,
    FadeOut,
	WhiteIn,
	WhiteOut,

	Max
}

public enum EventLightControllerType
{
    Toggle,
    TurnOn,
    TurnOff,

    Max
}

public enum EventCutSceneType
{
    Start,
    Play,
    End,
	Command,

	Max
}

public enum EventTriggerType
{
    Toggle,
    TurnOn,
    TurnOff,
    Active,
    Disabled,
    Reset,

    Max
}

public enum EventPointCameraType
{
    Start,
    End,
	ZoomInOut,
	Transform,
    CursorVisible,

	Max
}

public enum EventPointCameraTransformType
{
    Position,
    Rotation,
    ApplyTransform,
    LookAt,         // rotate to target
    LookAtPosition, // rotatte to specific position

    Max
}

public enum EventPointCameraZoomType
{
    ZoomIn,
    ZoomOut,

    Max
}

public enum EventIndicatorType
{
    Position,
    Object,
	Stop,

	Max
}

/// <summary>
/// 캐릭터관련 스폰, 무브 등 정보를 기술합니다.
/// </summary>
public enum EventCharControlType
{
    Spawn,
    Move,
    Stop,
    AI,
    Animation,
    Voice,
    AddCompanion,
    RemoveCompanion,
    PauseCompanion,
    ContinueCompanionMove,

    Max
}

public enum EventAnimationType
{
    Play,
    CrossFade,
    Stop,

    Max
}
/// <summary>
/// 비쥬얼 활성화에 대한 타입을 적용합니다.
/// </summary>
public enum EventActiveType
{
    Toggle,
    Active,
    Disabled,

    Max
}
