/// <summary>
/// Zone identifiers with implicit sequential values starting from None at 0, so inserting a member
/// shifts every later value.
/// </summary>
public enum ZoneType
{
    None,

    ToiletMan,
    ToiletWoman,

    /// <summary>
    /// ClassRoom2_1 is 3, so the twelve rooms in this run take 3 through 14 and ClassRoom3_1 starts
    /// at 15.
    /// </summary>
    ClassRoom2_1,
    ClassRoom2_2,
    ClassRoom2_3,
    ClassRoom2_4,
    ClassRoom2_5,
    ClassRoom2_6,
    ClassRoom2_7,
    ClassRoom2_8,
    ClassRoom2_9,
    ClassRoom2_10,
    ClassRoom2_11,
    ClassRoom2_12,

    ClassRoom3_1,
    ClassRoom3_2,
    ClassRoom3_3,
    ClassRoom3_4,
    ClassRoom3_5,
    ClassRoom3_6,
    ClassRoom3_7,
    ClassRoom3_8,
    ClassRoom3_9,
    ClassRoom3_10,
    ClassRoom3_11,
    ClassRoom3_12,

    MachineRoom,
    HouseKeepingRoom,

    RegisterRoom1,
    RegisterRoom2,

    PhysicalRoom,
    PhotoRoom,
    MountainRoom,

    Studio1,
    Studio2,

    CounselingRoom1,
    CounselingRoom2,

    PrincipalRoom,

    TeachersRoomA,
    TeachersRoomB,
    TeachersRoomC1,
    TeachersRoomC2,
    StudentRoom,

    NightDutyRoom,
    Dispensary,
    WareHouse,

    MusicRoom1,
    MusicRoom2,

    ScienceRoom1,
    ScienceRoom2,

    ArtRoom1,
    ArtRoom2,

    BiologyRoom1,
    BiologyRoom2,

    Museum,
    ChairmanRoom,
    ComputerRoom,
    EarthScienceRoom,
    LanguageRoom,
    DrawingRoom,
    StaffLaunge,
    Pool,
    ElectricRoom,
    Cafeteria1,
    Cafeteria2,
    OccultRoom,
    DancingRoom,
    MusicHall,
    SearchRoom,

    ReadingRoom, 
    Library1,
    Library2,

    Court,

    /// <summary>
    /// Equals 74, one past Court at 73.
    /// </summary>
    Max
}
