using UnityEngine;

public enum GhostType
{
    None = 0,
	// common
	Ghost_HouseMother,
	Ghost_FoxSong,
	Ghost_LyingGirl,
	Ghost_PackedWoman,
	Ghost_TreeMan,
	Ghost_BigBaby,
	Ghost_PondGirl,
	Ghost_SkinnyGirl,
	Ghost_LookbackGirl, // (뇌를 후벼파는 소녀 R)
	Ghost_BookGirl,
	Ghost_BlackboardGirl,
	Ghost_WomanHead,
	Ghost_GlanceHead,
	Ghost_MirroredMan,
	Ghost_SpiderGirl,
	Ghost_HeadstandGirl, // ("헤드스탠드 소녀")
	Ghost_HangedGirl,	// (은하)
	Ghost_DummyMan,		// (205-101)
	Ghost_FaceFish,		// ("얼굴-물고기?")
	Ghost_Grandma, // (은밀한 아가씨)

	Max,
}
