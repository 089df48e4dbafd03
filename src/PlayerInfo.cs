/*
 * Holds one playthrough's changing state and turns it into a score at the end. Items are stored as
 * ID–quantity pairs, mails and documents as ID–read-flag pairs, and ghosts met as bits in an int.
 * The add methods keep each list free of duplicate IDs. CalculateResultPoint adds a fixed
 * per-ending value to separate sub-scores, some read from this object and some from
 * Global.playerInfo and AccountManager, so those shared objects must exist before scoring. Reset
 * restores only part of the state for a new run.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfo
{
	/// <summary>
	/// None is -1, so the named values run 0 to 3, the same count as the four slots in
	/// friendlyPoint.
	/// </summary>
	public enum FriendlyPoint
	{
		None = -1,
		
		SungA,
		JiHyeon,
		SoYoung,
		MinJi
	}
	
	public SceneType currentScene;
	public bool isSubScenario; // 보조 시나리오 재생중 여부
	public MapType mapID;
	public bool breathless;
	public LevelofDifficulty difficulty = LevelofDifficulty.Normal;
	public float maxHP = 100.0f;
	public float curHP = 100.0f;
	public float breath = 100.0f;
	public bool IsOverTime = false;
	public float aggroSpawnPoint = 0.0f;
	public float womanHeadCooltime = 10.0f;
	public float playTime;
	/// <summary>
	/// Every slot starts at 100. GetFriendlyPoint sums only the first three and divides by 600, so
	/// these defaults score 250.
	/// </summary>
	public float[] friendlyPoint = new float[4] { 100.0f, 100.0f, 100.0f, 100.0f };
	/// <summary>
	/// Each ID appears at most once: AddItem merges repeated IDs, and RemoveItem drops an entry
	/// once its quantity reaches 0.
	/// </summary>
	public List<Pair<int, int>> items = new List<Pair<int, int>>(); // 갯수 음수인 아이템 없음.
	public List<Pair<int, bool>> mails = new List<Pair<int, bool>>();
	public List<Pair<int, bool>> documents = new List<Pair<int, bool>>(); // 서류 ID & 해금여부
	public int damagedCount = 0;	// HP 감소시마다 +1
	public int encounterGhost = 0;	// 만나본 잡귀 비트마스크 : 열거형 GhostType 참조
	public float playScore = 0;
	public int endingIndex = -1;	// -1 미완성 , n >= 0 : ending occurred
	public Dictionary<ZoneType, bool> visitZones = new Dictionary<ZoneType, bool>();
	public Dictionary<int, bool> magicPens = new Dictionary<int, bool>(); // 표식펜 아이템 ID & 습득여부.
	/// <summary>
	/// Incremented only the first time an item ID is added, not when a quantity grows later;
	/// neither Reset nor RemoveAllItems clears it.
	/// </summary>
	private int itemCountforPoint; // 도깨비 보물 획득 점수를 위한 획득 아이템 갯수(도깨비 보물은 갯수 점수 없음)

	/// <summary>
	/// Leaves damagedCount, encounterGhost, endingIndex, difficulty, playScore, currentScene,
	/// isSubScenario and itemCountforPoint as they were, so a new run must reset those separately.
	/// </summary>
	public void Reset()
	{
		IsOverTime = false;
		mapID = MapType.MainBuilding1;
		maxHP = 100.0f;
		curHP = maxHP;
		breath = 100.0f;
		breathless = false;
		aggroSpawnPoint = 0.0f;
		womanHeadCooltime = 10.0f;
		playTime = 0.0f;

		friendlyPoint[0] = friendlyPoint[1] = friendlyPoint[2] = friendlyPoint[3] = 100.0f;
		items.Clear();
		mails.Clear();
		documents.Clear();
		visitZones.Clear();
		magicPens.Clear();
	}
	
	public void AddItem( int itemID, int quantity )
	{
		for( int i = 0; i < items.Count; ++i )
		{
			if( itemID == items[i].First )
			{
				// This in-place update compiles only because Pair is a reference type, so the
				// entry stored in the list itself changes.
				items[i].Second += quantity;
				
				return;
			}
		}
		
		items.Add( new Pair<int, int>( itemID, quantity ) );
		itemCountforPoint++;
	}
	
	public void RemoveItem( int itemID, int quantity )
	{
		for( int i = 0; i < items.Count; ++i )
		{
			if( itemID == items[i].First )
			{
				// Clamped at 0, so removing 5 from a stack of 3 leaves 0 and the entry is removed
				// instead of going negative.
				items[i].Second = Mathf.Max( items[i].Second - quantity, 0 );
				
				if( items[i].Second == 0 )
					items.RemoveAt( i );
				
				// Breaking right after RemoveAt keeps the loop from reading the shifted element at
				// index i.
				break;
			}
		}
	}

	/// <summary>
	/// No bounds check is made; an index outside items makes List.RemoveAt throw.
	/// </summary>
	public void RemoveItemIndex( int index)
	{
		items.RemoveAt( index );
	}

	public void RemoveAllItems()
	{
		items.Clear();
	}
	
	public bool HasItem( int itemID )
	{
		for( int i = 0; i < items.Count; ++i )
		{
			// Requires a positive quantity, unlike GetItemQuantity, which returns whatever is
			// stored, or 0 when the ID is absent.
			if( itemID == items[i].First && items[i].Second > 0 )
				return true;
		}
		
		return false;
	}

	public int GetItemQuantity( int itemID )
	{
		for( int i = 0; i < items.Count; ++i )
		{
			if( itemID == items[i].First )
				return items[i].Second;
		}
		
		return 0;
	}

	public void AddMail( int id )
	{
		for( int i = 0; i < mails.Count; ++i )
		{
			if( mails[i].First == id )
				return;
		}
		
		// New mails start unread. ReadMail sets the flag, and IsRead reports false for IDs never
		// added.
		mails.Add(new Pair<int, bool>( id, false ));
	}

	public void ReadMail( int id )
	{
		for( int i = 0; i < mails.Count; ++i )
		{
			if( mails[i].First == id )
			{
				mails[i].Second = true;
				break;
			}
		}
	}

	public bool IsRead( int id )
	{
		for( int i = 0; i < mails.Count; ++i )
		{
			if( mails[i].First == id )
				return mails[i].Second;
		}
		return false;
	}
	
	public void AddDocument( int id )
	{
		for( int i = 0; i < documents.Count; ++i )
		{
			if( documents[i].First == id )
				return;
		}
		
		documents.Add(new Pair<int, bool>( id, false ));
		// The achievement is reported only on the add that makes the count equal the size of
		// documentManager.docsInfos; a duplicate ID returns early and never counts.
		if ( Plugins.GameCenter.IsAuthenticated() && documents.Count == Global.documentManager.docsInfos.Count )
		{
			Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_29", 1);
		}
	}

	public bool HasDocument( int id )
	{
		for( int i = 0; i < documents.Count; ++i )
		{
			if( documents[i].First == id )
				return true;
		}
		
		return false;
	}

	public void ReadDocument( int id )
	{
		for( int i = 0; i < documents.Count; ++i )
		{
			if( documents[i].First == id )
			{
				documents[i].Second = true;
				break;
			}
		}
	}

	public bool IsReadDocument( int id )
	{
		for( int i = 0; i < documents.Count; ++i )
		{
			if( documents[i].First == id )
				return documents[i].Second;
		}
		return false;
	}

	public void EncounterGhost( GhostType ghostType )
	{
		// Each GhostType value sets its own bit, so value 3 sets the bit worth 8; repeat calls
		// change nothing.
		encounterGhost |= (1 << (int)ghostType);
	}

	public int GetEncounterGhostCount()
	{
		int mask = 1;
		int count = 0;
		// Tests bits 0 to 19 only, because mask starts at 1 and shifts 20 times; a mask of 0b1011
		// counts 3.
		for( int i=1; i<21; ++i )
		{
			if( (encounterGhost & mask) > 0 )	count++;
			mask <<= 1;
		}
		return count;
	}

	public int CalculateResultPoint( bool ingame )
	{
		int point = 0;
		// endingIndex must be 0 or more here, since the default -1 would index outside
		// Constants.endingPoint and throw.
		point = Constants.endingPoint[ endingIndex ];

		int distance = GetPointByDifficulty();

		int collect = GetCollectionPoint();
		int ghost 	= GetGhostPoint();
		int friend 	= GetFriendlyPoint();
		int damage	= GetDamagePoint();
		int sign	= GetSignPenPoint();

		// The in-game total leaves out the difficulty bonus; only the non-in-game result adds it.
		if(ingame){
			return point + collect + ghost + friend + damage + sign;
		}else{
			return point + collect + ghost + friend + damage + sign + distance;
		}
	}
	
	public int GetPlayTimePoint()
	{
		// Falls with the square root of playTime, so 3600 gives 42000 / 60 = 700. It is not part
		// of CalculateResultPoint's sum.
		float time = 42000.0f / Mathf.Pow( playTime, 0.5f );
		return (int)time;
	}
	
	public int GetCollectionPoint()
	{
		// Reads Global.playerInfo rather than this instance. Item and document ratios of 0.5 each
		// give 350 + 650 = 1000.
		float point = Global.playerInfo.GetItemAcquiredPercentage() * 700.0f;
		point += Global.playerInfo.GetDocumentAcqiredPercentage() * 1300.0f;

		return (int)point;
	}

	public int GetGhostPoint()
	{
		// Counts ghosts from AccountManager's collection, not from this object's encounterGhost
		// mask, at 50 points each.
		return 50 * AccountManager.Instance.CollectionGhost.GetCurrentGhostEncounterCount();
	}
	
	public int GetFriendlyPoint()
	{
		float friendPointPercentage = ( friendlyPoint[0] + friendlyPoint[1] + friendlyPoint[2] ) * 1.0f/ 600.0f;
		return (int)(friendPointPercentage * 500.0f);
	}

	public int GetSignPenPoint()
	{
		// Scales the count of item 40040 so that 21 gives 1260 and 10 gives 600; counts above 21
		// are not capped.
		int count = GetItemQuantity( 40040 );
		float percentage = count * 1.0f / 21.0f;

		percentage *= 1260.0f;
		return (int)percentage;
	}
	
	public int GetSignPenCount()
	{
		return GetItemQuantity( 40040 );
	}
	
	public int GetDamagePoint()
	{
		// Uses integer division, so 0 hits give 700, 1 gives 350 and 4 gives 140.
		return (int)700 / (damagedCount + 1);
	}

	public float GetItemAcquiredPercentage()
	{
		if( items.Count <= 0 )
			return 0.0f;

		int FileCount = 0;
		int PieceCount = 0;

		float file = 0.0f;
		float piece = 0.0f;

		for( int i = 0; i < items.Count; ++i )
		{
			int itemID = items[i].First;
			// A type 4 entry counts once toward 31 whatever its quantity, types 2 and 3 add their
			// quantities toward 70, and other types are ignored.
			if (Global.itemManager.GetItemInfo( itemID ).type == 4)
			{
				PieceCount += 1;
			}else if (Global.itemManager.GetItemInfo( itemID ).type == 2 ||
					Global.itemManager.GetItemInfo( itemID ).type == 3)
			{
				FileCount += items[i].Second;
			}
		}

		if(PieceCount > 0){
			piece = PieceCount / 31.0f;
		}
		if(FileCount > 0){
			file = FileCount / 70.0f;
		}

		// The two ratios are averaged and capped at 1, so 31 type-4 entries and 35 type-2/3 items
		// give (1 + 0.5) / 2 = 0.75.
		if((file + piece) * 0.5f > 1.0f){
			return 1.0f;
		}

		return ( file + piece ) * 0.5f;
	}

	public float GetDocumentAcqiredPercentage()
	{
		if( documents.Count <= 0 )
			return 0.0f;

		// 72 or more documents count as complete, and 36 gives 0.5.
		if( documents.Count >= 72 )
			return 1.0f;

		return documents.Count * 1.0f / 72.0f;
	}

	public float GetGhostEncountPercentage()
	{
		if( encounterGhost <= 0 )
			return 0.0f;

		// Divides by the length of the ghost collection's data array, while the count above looks
		// only at 20 bits of the local mask.
		return GetEncounterGhostCount() * 1.0f / AccountManager.Instance.CollectionGhost.GetDataArray().Length;
	}

	public string GetEndingName()
	{
		// -1 means no ending yet, so an empty name is returned instead of indexing
		// Constants.endingName.
		if( endingIndex < 0 )
			return string.Empty;

		return Constants.endingName[ endingIndex ];
	}

	public string GetDifficultyString()
	{
		// Indexes Constants.difficultyString by the enum's integer value, so that array's order
		// must follow LevelofDifficulty.
		return Constants.difficultyString[(int)difficulty];
	}

	//난이도별 점수
	private int GetPointByDifficulty()
	{
		// VeryEasy and any unlisted value score 0; the rest rise by 1000 from Easy through
		// VeryHard.
		switch( difficulty )
		{
		case LevelofDifficulty.Easy:     	return 1000;
		case LevelofDifficulty.VeryEasy:  	return 0;
		case LevelofDifficulty.Normal:	  	return 2000;
		case LevelofDifficulty.Hard:      	return 3000;
		case LevelofDifficulty.VeryHard: 	return 4000;
		}

		return 0;
	}
}
