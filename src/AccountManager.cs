/*
 * Keeps one player's local account state. It loads or creates a binary save file holding the
 * costume each character wears, the hard-mode clear flag, the best score and the fastest time. It
 * builds the owned costumes from per-character defaults, collection rewards and purchase lists,
 * and it holds the event and shop lists built from server responses. CheckInit runs Init lazily
 * with the platform account id, and most public accessors call it first, so the first use triggers
 * loading. Every change to owned costumes ends in CheckClothedCostumeIndex, which resets any worn
 * costume the player may not wear and saves only if something changed. A costume ID encodes its
 * character as ID / 100, and the ID character * 100 is that character's default costume.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class AccountManager : Singleton<AccountManager>
{
	#region Inner Classes

	/// <summary>
	/// The numeric values matter because they are the hundreds digit of costume IDs: 502 / 100 = 5
	/// is LeeBongGoo. None (0) is skipped by every per-character loop, since those loops start at
	/// index 1.
	/// </summary>
	public enum Character
	{
		None = 0,
		HanSoYoung,
		KimSungA,
		SeolJiHyeon,
		LeeHeeMin,
		LeeBongGoo,
		SonDalSu,
		YooMinJi
	}

	public class EventData
	{
		public string iconID;
		public SchoolEventType eventType;
		/// <summary>
		/// st and et are built by SetEventList and hold either DateTime.MinValue or the current UTC
		/// time plus a millisecond offset.
		/// </summary>
		public DateTime st;
		public DateTime et;

		public EventData (string iconID, SchoolEventType eventType, DateTime st, DateTime et)
		{
			this.iconID = iconID;
			this.eventType = eventType;
			this.st = st;
			this.et = et;
		}
	}

	public class ShopData
	{
		public HTTP.Product product;
		public MarketData marketData;

		public ShopData (HTTP.Product product, MarketData marketData)
		{
			this.product = product;
			this.marketData = marketData;
		}
	}

	#endregion


	#region Static Members

	/// <summary>
	/// Static and set true at the very start of Init; only Reset clears it, and CheckInit reads it
	/// to decide whether Init must run.
	/// </summary>
	static bool mInit = false;

	#endregion


	#region Members

	AccountInfo m_AccountInfo = null;
	/// <summary>
	/// Set by Init and put back to zero by Reset.
	/// </summary>
	ulong m_StudentID = 0;

	/// <summary>
	/// The same save path built from this name is used to check, create, save and load the account
	/// file.
	/// </summary>
	const string FILE_NAME = "AccountInfoDev";

	CollectionEndingMananger mCollectionEndingManager = null;
	CollectionGhostDataManager mCollectionGhostDataManager = null;
	CollectionRankManager mCollectionRankManager = null;
	CollectionFigureManager mCollectionFigureManager = null;
	AchievementCountManager mAchievementCountManager = null;
	/// <summary>
	/// Null until SetDressableList is first called, which replaces the whole dictionary.
	/// </summary>
	Dictionary<AccountManager.Character, List<CostumeData>> mDressableDic = null;	// 열린 코스튬 
	/// <summary>
	/// Owned costume IDs per character, rebuilt by InitCostume and then InitCollectionCostume;
	/// after InitCostume every non-None character has a list here.
	/// </summary>
	Dictionary<AccountManager.Character, List<int>> mCostumeDic = new Dictionary<AccountManager.Character, List<int>>();	// 보유한 코스튬
	List<EventData> mEventList = new List<EventData>();
	List<ShopData> mShopDataList = new List<ShopData>();

	#endregion


	#region Properties

	public ulong StudentID
	{
		get { return m_StudentID; }
	}

	public static bool Initialized
	{
		get { return mInit; }
	}

	public List<EventData> EventList
	{
		get { return mEventList; }
	}

	/// <summary>
	/// Runs CheckInit first, so the first read of any of these getters can trigger loading of the
	/// whole account.
	/// </summary>
	public CollectionEndingMananger CollectionEnding
	{
		get
		{
			CheckInit();
			return mCollectionEndingManager;
		}
	}

	public CollectionGhostDataManager CollectionGhost
	{
		get
		{
			CheckInit();
			return mCollectionGhostDataManager;
		}
	}

	public CollectionRankManager CollectionRank
	{
		get
		{
			CheckInit();
			return mCollectionRankManager;
		}
	}

	public CollectionFigureManager CollectionFigure
	{
		get
		{
			CheckInit();
			return mCollectionFigureManager;
		}
	}

	public AchievementCountManager AchievementCount
	{
		get
		{
			CheckInit();
			return mAchievementCountManager;
		}
	}


	#endregion


	#region Mono

	void Awake()
	{
		// Keeps this manager and its event subscription alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	void OnEnable()
	{
		// Paired with the removal in OnDisable, so a disabled manager does not react to costume
		// list updates.
		EventDispatcher.AddEventListener("costume_list_update", OnCostumeListUpdate);
	}
	
	void OnDisable()
	{
		EventDispatcher.RemoveEventListener("costume_list_update", OnCostumeListUpdate);
	}
	
	#endregion


	#region Methods

	/// <summary>
	/// Returns the flag after the attempt; because Init sets mInit before doing anything else, this
	/// is true afterwards unless Init throws.
	/// </summary>
	public bool CheckInit()
	{
		if (mInit == false)
		{
			// 아직 초기화전
			// 초기화함
			Singleton<AccountManager>.instance.Init (Plugins.GameCenter.GetAccountId ());
		}

		return mInit;
	}

	/// <summary>
	/// Returns the manager to the uninitialised state, so the next CheckInit call loads the account
	/// again with whatever account id the platform then gives.
	/// </summary>
	public void Reset()
	{
		// 리셋
		mInit = false;
		m_StudentID = 0;
		mCostumeDic.Clear ();
		mEventList.Clear ();
		mShopDataList.Clear ();

		m_AccountInfo = null;

		mCollectionEndingManager = null;
		mCollectionGhostDataManager = null;
		mCollectionRankManager = null;
		mCollectionFigureManager = null;
		mAchievementCountManager = null;
	}

	public void Init(ulong studendID)
	{
		// 한번만 초기화 한다.
		if (mInit) return;
		// Set before loading and before InitCollectionCostume. That method reads the Collection
		// getters, which call CheckInit, and with the flag already true they return instead of
		// re-entering Init.
		mInit = true;

		m_StudentID = studendID;
		
		// On first run SaveAccountInfo builds a default AccountInfo and writes it; otherwise the
		// saved one is read.
		if (File.Exists (CommonUtil.GetSaveFilePath (FILE_NAME)) == false)
		{
			SaveAccountInfo();
		} else {
			LoadAccountInfo();
		}

		// The managers must exist before InitCollectionCostume, which queries them for rewards.
		mCollectionEndingManager = new CollectionEndingMananger ();
		mCollectionGhostDataManager = new CollectionGhostDataManager ();
		mCollectionRankManager = new CollectionRankManager ();
		mCollectionFigureManager = new CollectionFigureManager ();
		mAchievementCountManager = new AchievementCountManager();

		InitCostume ();
		InitCollectionCostume ();
	}
	
	/// <summary>
	/// Rereads every save file from disk; Init must have run first, since the managers are used
	/// without a null check.
	/// </summary>
	public void UpdateData()
	{
		LoadAccountInfo ();
		mCollectionEndingManager.UpdateData ();
		mCollectionGhostDataManager.UpdateData ();
		mCollectionRankManager.UpdateData ();
		mCollectionFigureManager.UpdateData ();
		mAchievementCountManager.UpdateData();
	}
	
	void SaveAccountInfo()
	{
		string strFilePath = CommonUtil.GetSaveFilePath( FILE_NAME );
		
		// Only on the first save: create the folder and fill m_AccountInfo with defaults. Later
		// calls write the current m_AccountInfo over the file.
		if ( File.Exists( strFilePath ) == false )
		{
			string strDirectory = Path.GetDirectoryName( strFilePath );
			Directory.CreateDirectory( strDirectory );
			
			InitAccountInfo ();
		}
		
		CommonUtil.BinarySerialize( m_AccountInfo, strFilePath );
	}

	void InitAccountInfo()
	{
		m_AccountInfo = new AccountInfo ();
		m_AccountInfo.hash = CommonUtil.GetHash ();
		Array arrCharacter = Enum.GetValues(typeof(Character));

		// 코스튬 정보
		for (int iIndex = 1 ; iIndex < Enum.GetValues(typeof(Character)).Length ; iIndex++)
		{
			Character iCharacter = (Character)arrCharacter.GetValue(iIndex);
			// Every character starts by wearing its default costume; for example, LeeHeeMin (4)
			// wears 400.
			m_AccountInfo.clothedCostumeDic.Add(iCharacter, (int)iCharacter * 100);
		}
	}

	/// <summary>
	/// 파일에서 계정정보를 불러옵니다. 
	/// </summary>
	void LoadAccountInfo()
	{
		string strFilePath = CommonUtil.GetSaveFilePath( FILE_NAME );
		m_AccountInfo = CommonUtil.BinaryDeserialize<AccountInfo>( strFilePath );
	}

	/// <summary>
	/// 코스튬 목록 셋팅
	/// </summary>
	void InitCostume()
	{
		Array arrCharacter = Enum.GetValues(typeof(Character));
		
		for (int iIndex = 1 ; iIndex < Enum.GetValues(typeof(Character)).Length ; iIndex++)
		{
			Character iCharacter = (Character)arrCharacter.GetValue(iIndex);
			// Existing lists are cleared rather than replaced, so a list returned earlier by
			// GetCostumeList stays the live one.
			if (mCostumeDic.ContainsKey(iCharacter))
			{
				mCostumeDic[iCharacter].Clear();
			} else {
				mCostumeDic.Add(iCharacter, new List<int>());
			}
			
			// 캐릭터별 기본 코스튬은 가지고 있다
			mCostumeDic[iCharacter].Add((int)iCharacter * 100);
		}
	}

	/// <summary>
	/// 콜렉션 보상 코스튬 목록
	/// </summary>
	void InitCollectionCostume()
	{
		// Each reward costume's character comes from its ID: 502 / 100 = 5, so the Figure reward
		// goes to LeeBongGoo. This relies on InitCostume having created every character's list
		// first.
		if ( this.CollectionFigure.CheckCollectionReward() )
		{
			int iCostumeID = 502;
			int iCharacter = iCostumeID / 100;
			mCostumeDic[(Character)iCharacter].Add(iCostumeID);
		}

		if ( this.CollectionEnding.CheckCollectionReward() )
		{
			int iCostumeID = 602;
			int iCharacter = iCostumeID / 100;
			mCostumeDic[(Character)iCharacter].Add(iCostumeID);
		}
		
		if ( this.CollectionGhost.CheckCollectionReward() )
		{
			int iCostumeID = 402;
			int iCharacter = iCostumeID / 100;
			mCostumeDic[(Character)iCharacter].Add(iCostumeID);
		}

		// Each rank collection rewards a different character: rank 3 gives 102 (HanSoYoung), rank
		// 2 gives 202, rank 1 gives 302 and rank 4 gives 702.
		if ( this.CollectionRank.CheckCollectionComplete(CollectionRankManager.RankIndex.CollectionRank_3) )
		{
			int iCostumeID = 102;
			int iCharacter = iCostumeID / 100;
			mCostumeDic[(Character)iCharacter].Add(iCostumeID);
		}
		
		if ( this.CollectionRank.CheckCollectionComplete(CollectionRankManager.RankIndex.CollectionRank_2) )
		{
			int iCostumeID = 202;
			int iCharacter = iCostumeID / 100;
			mCostumeDic[(Character)iCharacter].Add(iCostumeID);
		}
		
		if ( this.CollectionRank.CheckCollectionComplete(CollectionRankManager.RankIndex.CollectionRank_1) )
		{
			int iCostumeID = 302;
			int iCharacter = iCostumeID / 100;
			mCostumeDic[(Character)iCharacter].Add(iCostumeID);
		}

		if ( this.CollectionRank.CheckCollectionComplete(CollectionRankManager.RankIndex.CollectionRank_4) )
		{
			int iCostumeID = 702;
			int iCharacter = iCostumeID / 100;
			mCostumeDic[(Character)iCharacter].Add(iCostumeID);
		}
	}
	
	/// <summary>
	/// Adds one costume if it is not already owned, then revalidates worn costumes; the character's
	/// list must already exist, or the dictionary indexer throws KeyNotFoundException.
	/// </summary>
	public void SetCostume(int _iCharacter, int _iCostumeId)
	{
		Character eCharacter = (Character)_iCharacter;
		for (int iIndex = 0 ; iIndex < mCostumeDic[eCharacter].Count ; iIndex++)
		{
			if (mCostumeDic[eCharacter][iIndex] == _iCostumeId)
			{
				// 중복되지는않는다.
				return ;
			}
		}
		mCostumeDic[eCharacter].Add(_iCostumeId);
		CheckClothedCostumeIndex ();
	}
	
	/// <summary>
	/// Rebuilds the owned lists from defaults and collection rewards, then appends each server
	/// costume under its own character field instead of deriving the character from the ID.
	/// </summary>
	public void SetCostumeList(List<HTTP.Costume> costumeList)
	{
		// 보유한 코스튬 정보 초기화
		InitCostume ();
		InitCollectionCostume ();
		
		// 보유한 코스튬 정보 업데이트
		for (int iIndex = 0 ; iIndex < costumeList.Count ; iIndex++)
		{
			HTTP.Costume costume = costumeList[iIndex];
			Character iCharacter = (Character)costume.character;
			mCostumeDic[iCharacter].Add(costume.id);
		}
		CheckClothedCostumeIndex ();
	}
	
	/// <summary>
	/// Same rebuild for a plain ID list, but the character is derived from the ID and IDs already
	/// owned are skipped.
	/// </summary>
	public void SetCostumeList(List<int> purchasedCostumeIDList)
	{
		// 보유한 코스튬 정보 초기화
		InitCostume ();
		InitCollectionCostume ();
		
		// 보유한 코스튬 정보 업데이트
		for (int iIndex = 0 ; iIndex < purchasedCostumeIDList.Count ; iIndex++)
		{
			int iCostumeID = purchasedCostumeIDList[iIndex];
			// Integer division gives the character; for example, 502 / 100 = 5.
			int iCharacter = iCostumeID / 100;
			Character eCharacter = (Character)iCharacter;
			List<int> availableCostumeList = mCostumeDic[eCharacter];
			
			bool bAdd = true;
			for (int iIndex2 = 0 ; iIndex2 < availableCostumeList.Count ; iIndex2++)
			{
				if (availableCostumeList[iIndex2] == iCostumeID)
				{
					// 중복된 코스튬이다
					bAdd = false;
					break;
				}
			}
			
			if (bAdd == true)
			{
				mCostumeDic[eCharacter].Add(iCostumeID);
			}
		}
		CheckClothedCostumeIndex ();
	}
	
	public List<int> GetCostumeList(Character character)
	{
		// Returns the live owned list, so changes a caller makes to it affect this manager's
		// state.
		if (CheckInit() == false) return null;
		return mCostumeDic[character];
	}
	
	public int GetClothedCostumeIndex(Character character)
	{
		// Falls back to the default ID when the account is not ready; for example, 300 for
		// SeolJiHyeon.
		if (CheckInit() == false) return (int)character * 100;
		return m_AccountInfo.clothedCostumeDic[character];
	}
	
	/// <summary>
	/// Sets the worn costume without checking ownership and saves at once.
	/// </summary>
	public void ClothCostume(Character character, int costumeID)
	{
		if (CheckInit() == false) return;
		m_AccountInfo.clothedCostumeDic[character] = costumeID;
		SaveAccountInfo();
	}
	
	/// <summary>
	/// 입고 있는 코스튬 ID가 잘못된 ID인지 정렬한다.
	/// </summary>
	public void CheckClothedCostumeIndex()
	{
		// Checks each character's worn ID in order. A costume with Bundle 0 is kept. Unknown data
		// or missing resources resets it to the default. A collection costume needs its reward.
		// Any other costume must be in the owned list.
		if (CheckInit() == false) return;
		
		// 수정된 데이터가 있는지 값이다
		bool bChanged = false;
		
		// 입고 있는 코스튬이 잘못된 코스튬이면 default 코스튬을 입는다.
		Array arrCharacter = Enum.GetValues(typeof(Character));
		for (int iIndex = 1 ; iIndex < Enum.GetValues(typeof(Character)).Length ; iIndex++)
		{
			Character iCharacter = (Character)arrCharacter.GetValue(iIndex);
			int costume = m_AccountInfo.clothedCostumeDic[iCharacter];
			CostumeData costumeData = Global.costumeDataManager.GetCostumeData (costume);
			
			// A costume whose Bundle is 0 skips every ownership check below.
			if (costumeData != null && costumeData.Bundle == 0)
			{
				// 번들이 0 인것들은 바뀌지 않는다
				continue;
			}
			
			// 코스튬 리소스 있는지 체크
			if (costumeData == null || Global.costumeDataManager.CheckResource (costumeData) == false)
			{
				costume = (int)iCharacter * 100;
				m_AccountInfo.clothedCostumeDic[iCharacter] = costume;
				bChanged = true;
				continue;
			}
			
			// A non-blank Collection field marks a reward costume, which is checked through
			// CheckCollectionReward rather than against the owned list.
			if (string.IsNullOrEmpty(costumeData.Collection.Trim()) == false)
			{
				// 콜렉션 리워드 코스튬일 경우 보상 수령 여부 확인
				if (CheckCollectionReward (costumeData.ID) == false)
				{
					costume = (int)iCharacter * 100;
					m_AccountInfo.clothedCostumeDic[iCharacter] = costume;
					bChanged = true;
					continue;
				}
			} else {
				// 리스트에 포함되어있는지 여부 체크
				if (mCostumeDic.ContainsKey(iCharacter) && mCostumeDic[iCharacter].Contains(costume) == false)
				{
					// 갖지 않은 코스튬으로 설정되어 있으니 default 코스튬이다.
					costume = (int)iCharacter * 100;
					// Reached only when the character has an owned list that lacks this ID; with
					// no list, the worn costume is left unchanged.
					m_AccountInfo.clothedCostumeDic[iCharacter] = costume;
					bChanged = true;
				}
			}
		}
		
		// Writes the file only when at least one character was reset.
		if (bChanged)
		{
			SaveAccountInfo();
		}
	}

	/// <summary>
	/// The costume ID is cast straight to CollectionReward, so a match needs an enum value equal to
	/// the ID; any other ID returns false.
	/// </summary>
	bool CheckCollectionReward(int costumeID)
	{
		switch ((CollectionReward)costumeID)
		{
		case CollectionReward.CollectionFigure:
			return AccountManager.Instance.CollectionFigure.CheckCollectionReward();
		case CollectionReward.CollectionEnding:
			return AccountManager.Instance.CollectionEnding.CheckCollectionReward();
		case CollectionReward.CollectionGhost:
			return AccountManager.Instance.CollectionGhost.CheckCollectionReward();
		case CollectionReward.CollectionJiHyeon:
			return AccountManager.Instance.CollectionRank.CheckCollectionReward (CollectionRankManager.RankIndex.CollectionRank_1);
		case CollectionReward.CollectionSungA:
			return AccountManager.Instance.CollectionRank.CheckCollectionReward (CollectionRankManager.RankIndex.CollectionRank_2);
		case CollectionReward.CollectionSoYoung:
			return AccountManager.Instance.CollectionRank.CheckCollectionReward (CollectionRankManager.RankIndex.CollectionRank_3);
		case CollectionReward.CollectionMinJi:
			return AccountManager.Instance.CollectionRank.CheckCollectionReward (CollectionRankManager.RankIndex.CollectionRank_4);
		}
		return false;
	}
	
	public bool HasCostume(int costumeID)
	{
		if (CheckInit() == false) return false;
		// Integer division gives the character; for example, 702 / 100 = 7 is YooMinJi.
		Character costumeCharacter = (Character)((int)(costumeID / 100));
		if (mCostumeDic.ContainsKey(costumeCharacter)
		    && mCostumeDic[costumeCharacter].Contains(costumeID))
		{
			return true;
		}
		return false;
	}
	
	public Dictionary<AccountManager.Character, List<CostumeData>> DressableDic
	{
		get { return mDressableDic; }
	}

	/// <summary>
	/// 입을 수 있는 코스튬 리스트 입력
	/// </summary>
	public void SetDressableList(List<int> dressableList)
	{
		// Replaces the whole dictionary on each call; an ID without costume data still creates an
		// empty list for its character.
		mDressableDic = new Dictionary<AccountManager.Character, List<CostumeData>>();
		for ( int iIndex = 0 ; iIndex < dressableList.Count ; iIndex++ )
		{
			Character character = (Character)(dressableList[iIndex] / 100);
			int iCostumeID = dressableList[iIndex];

			// 리스트에 추가
			if ( mDressableDic.ContainsKey( character ) == false )
			{
				mDressableDic.Add( character, new List<CostumeData>() );
			}

			CostumeData costumeData = Global.costumeDataManager.GetCostumeData( iCostumeID );
			if ( costumeData != null )
			{
				mDressableDic[character].Add( costumeData );
			}
		}
	}

	/// <summary>
	/// 하드 모드 클리어
	/// </summary>
	public void HardLevelClear()
	{
		if (CheckInit() == false) return;
		
		m_AccountInfo.hardLevelClear = true;
		SaveAccountInfo();
	}
	
	/// <summary>
	/// 하드 모드 클리어 여부
	/// </summary>
	public bool IsHardLevelClear()
	{
		if (CheckInit() == false) return false;
		
		return m_AccountInfo.hardLevelClear;
	}
	
	/// <summary>
	/// 최대 플레이 점수 입력
	/// </summary>
	public void SetPlayScore(long playScore)
	{
		if (CheckInit() == false) return;
		
		// Keeps only the highest score; a tie or a lower score neither changes nor saves anything.
		if (playScore > m_AccountInfo.playScore) {
			m_AccountInfo.playScore = playScore;
			SaveAccountInfo();
		}
	}
	
	/// <summary>
	/// 최대 플레이 점수 반환
	/// </summary>
	public long GetPlayScore()
	{
		if (CheckInit() == false) return 0;
		
		return m_AccountInfo.playScore;
	}
	
	/// <summary>
	/// 최소 플레이 시간 입력
	/// </summary>
	public void SetPlayTime(int PlayTime)
	{
		if (CheckInit() == false) return;
		
		// Zero and negative times are ignored, and a stored zero means no time has been recorded
		// yet, so the first positive time is taken as it is. After that only a smaller time
		// replaces it: stored 120 and new 95 saves 95.
		if(0 >= PlayTime)
		{
			return;
		}
		
		if(0 == m_AccountInfo.playTime)
		{
			m_AccountInfo.playTime = PlayTime;
			SaveAccountInfo();
			return;
		}
		
		if (PlayTime < m_AccountInfo.playTime) {
			m_AccountInfo.playTime = PlayTime;
			SaveAccountInfo();
		}
	}
	
	/// <summary>
	/// 최소 플레이 시간 반환
	/// </summary>
	public int GetPlayTime()
	{
		if (CheckInit() == false) return 0;
		
		return m_AccountInfo.playTime;
	}
	
	/// <summary>
	/// 이벤트 리스트 입력
	/// </summary>
	public void SetEventList(List<HTTP.Event> eventList)
	{
		// A null list leaves the previous events in place; any other list replaces them.
		if (eventList == null) return;
		
		mEventList.Clear ();
		for (int iIndex = 0 ; iIndex < eventList.Count ; iIndex++)
		{
			HTTP.Event event_ = eventList[iIndex];
			string iconID = event_.iconID;
			SchoolEventType eventType = (SchoolEventType)event_.type;
			DateTime utcNowDateTime = CommonUtil.GetDateTimeUtc();
			// A timestamp equal to DateTime.MinValue.Ticks (0) gives DateTime.MinValue. Any other
			// value is a millisecond offset from the current UTC time, so 3600000 means one hour
			// from now.
			DateTime st = event_.startTs == DateTime.MinValue.Ticks ? (new DateTime(event_.startTs)) : (utcNowDateTime.AddMilliseconds((double)event_.startTs));
			DateTime et = event_.endTs == DateTime.MinValue.Ticks ? (new DateTime(event_.endTs)) : (utcNowDateTime.AddMilliseconds((double)event_.endTs)) ;
			EventData eventData = new EventData(iconID, eventType, st, et);
			mEventList.Add(eventData);
		}
	}
	
	/// <summary>
	/// 상점 product 리스트 불러오기
	/// </summary>
	public List<ShopData> ShopDataList
	{
		get { return mShopDataList; }
	}
	
	/// <summary>
	/// 상점 product 리스트 입력
	/// </summary>
	public void SetShopDataList(List<HTTP.Product> producList)
	{
		// A product is kept only when market data exists for its productID and every ID in its
		// comma-separated Costume field has resources; a non-numeric entry makes Convert.ToInt32
		// throw.
		mShopDataList.Clear ();
		for ( int iIndex = 0 ; iIndex < producList.Count ; iIndex++ )
		{
			bool bCanAdd = true;
			
			HTTP.Product product = producList [iIndex];
			MarketData marketData = Global.marketDataManager.GetData ( product.productID );
			
			if ( marketData == null )
			{
				bCanAdd = false;
			}
			else
			{
				string[] strCostumes = marketData.Costume.Split (',');
				for ( int iIndex2 = 0 ; iIndex2 < strCostumes.Length ; iIndex2++ )
				{
					int iCostumeID = Convert.ToInt32( strCostumes[iIndex2] );
					if ( !Global.costumeDataManager.CheckResource( iCostumeID ) )
					{
						bCanAdd = false;
						break;
					}
				}
			}
			
			if ( bCanAdd )
			{
				mShopDataList.Add( new ShopData( product, marketData ) );
			}
		}
	}
	
	/// <summary>
	/// Joins the in-app IDs of the kept shop products with "|", so three products give "a|b|c"; an
	/// empty list gives an empty string.
	/// </summary>
	public string GetShopProductIds ()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder ();
		for ( int iIndex = 0, iCount = AccountManager.Instance.ShopDataList.Count ; iIndex < iCount ; iIndex++ )
		{
			AccountManager.ShopData shopData = AccountManager.Instance.ShopDataList [iIndex];
			
			stringBuilder.Append( shopData.product.inappID );
			
			if ( iIndex < iCount-1 )
			{
				stringBuilder.Append( "|" );
			}
		}
		
		return stringBuilder.ToString ();
	}
	
	/// <summary>
	/// 업데이트 이벤트
	/// </summary>
	public void OnCostumeListUpdate(EventObject eventObject)
	{
		UpdateCostumeList();
	}

	/// <summary>
	/// 스킨 리스트 업데이트 
	/// </summary>
	public void UpdateCostumeList()
	{
		// 소셜계정에 저장된 구매 스킨 목록 읽기
		List<int> purchasedCostumeIDList = Plugins.GameCenter.GetPurchasedCostumeIDList();
		// Rebuilds owned costumes from the purchase list held by the platform account, then
		// revalidates worn costumes.
		SetCostumeList(purchasedCostumeIDList);
	}


	#endregion

}
