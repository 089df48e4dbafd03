using Assert = UnityEngine.Assertions.Assert;
using UnityEngine;
using UnityEngine.UI;
using System;
using Sony.PS4.SavedGame;
using Sony.PS4.SavedGame.Messages;
using LitJson;

#if UNITY_PS4
    
    using Users = UnityEngine.PS4.Users;
#endif

public enum ListObjectStatus
{
    SlotInfo,
    SlotIndex,
    IsAutoSaveContinuous,
    IsSaveFileLoadFail,
    SaveGetDataInfo,
    ByteArray,
    FileName,
    LevelInfos,
    ApplyToGame,
    magicPen,
}

public enum LevelofDifficulty
{
    None = -1,
    VeryEasy = 1,
    Easy = 2,
    Normal = 3,
    Hard = 4,
    VeryHard = 5,
}

/// <summary>
///  게임 타이틀에서 가져온 지원되는 언어들을 정리합니다.
/// </summary>
public enum Language
{
    None = -1,
    Korean,
    English,
    French,
    German,
    Japanese,
    Spanish,
    Italian,
    ChineseSimplified,
    ChineseTraditional,
    Russian,
    Max
}
public enum Figure
{
	HeeMin,
	SoYoung,
	SungA,
	JiHyeon,
	EunMi,
	DalSu,
	BongGoo
}

public enum SaveLoadState
{
    SaveSuccess,
    SaveFail,
    LoadSuccess,
    LoadFail,
    SaveGameDelected,
    SaveGameCanceled
}

public enum SaveSlotState
{
    savedata0 = 0,
	savedata1,
	savedata2,
	savedata3,
	savedata4,
	SaveCommonData,
	accountInfo,
	collectionfigure,	
	collectionending,	
	collectionghost,	
	collectionrank,
	achievement,
	configdata,
	autosave = Int32.MaxValue
}
namespace NS_Companion
{
    public enum CompanionType
    {
        CT_MOVE,
        CT_CHASE,
        CT_WAIT,
    }

    public enum ReactionConditionType
    {
        RC_NONE,
        RC_TOUCH,
        RC_CRAWLING_TOUCH,
        RC_ARRIVAL,
        RC_CLOSE,
        RC_TRIGGER,
    }

    public enum ReactionResult
    {
        RR_NONE,
        RR_HATE
    }

    public enum AnimationTrigger
    {
        AT_NONE = 0,
        AT_FINISH = (1 << 0),
        AT_SPEAK_0 = (1 << 1),
        AT_SPEAK_1 = (1 << 2),
        AT_ANNOYED_0 = (1 << 3),
        AT_ANNOYED_1 = (1 << 4),
        AT_ANNOYED_2 = (1 << 5),
        AT_ANGRY = (1 << 6),
        AT_ATTACK = (1 << 7),
        AT_ANNOYED_3 = (1 << 8),
    }
}
