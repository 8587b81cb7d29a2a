/// <summary>
/// Declares the match code's shared enumerations and a few delegate signatures, with no behaviour
/// of its own. Every enum member has an explicit integer value, so the number behind each member is
/// fixed by the declaration rather than by member order, and reordering lines does not change it.
/// </summary>
public enum AIStatus
{
    Attack = 0,
    GoalKeeper = 1,
}

public enum AIType
{
    Easy = 0,
    Mid = 1,
    Hard = 2,
    Hell = 3,
}

public enum AttackPlayerAction
{
    KickBall = 0,
    TryGoal = 1,
    SideKickBall = 2,
    BackKickBall = 3,
    HitEnemy = 4,
    Wait = 5,
    Defense = 6,
    MoveToBall = 7,
    Prepare = 8,
}

public enum CamShakeIntensity
{
    Strong = 0,
    Weak = 1,
}

public enum CameraFollowType
{
    LookBall = 0,
    SmoothFollow = 1,
    Look = 2,
    Replay = 3,
}

public enum CarItemStatus
{
    NotBuy = 0,
    Owned = 1,
    Equiped = 2,
}

public enum CarItemType
{
    CarBody = 0,
    Wheel = 1,
    Vent = 2,
    Or = 3,
    Fire = 4,
    Weapon = 5,
}

public enum CarSize
{
    Big = 0,
    Small = 1,
}

/// <summary>
/// Fits any parameterless void method.
/// </summary>
public delegate void Delegate_ButtonClick();

public enum DriveEnum
{
    FWD = 0,
    RWD = 1,
    AWD = 2,
    Trailer = 3,
}

public enum FeatureViewPosType
{
    BOTTOM_MIDDLE = 0,
    BOTTOM_LEFT = 1,
    UP_MIDDLE = 2,
}

public enum GameEvent
{
    Game_Start = 0,
    Game_Over = 1,
    Game_Goal = 2,
    Game_Restart = 3,
    Game_HalfTime = 4,
    Game_StartSecondHalf = 5,
    Match_CarDie = 6,
    Match_PlayerCarDie = 7,
    Match_CarRespawn = 8,
    Match_PlayerCarRespawn = 9,
    Match_BoostValueChange = 10,
    Match_GetProp = 11,
    UI_BT_Boost = 12,
    /// <summary>
    /// EventCount equals the number of members before it, so values 0 to 12 cover every real event
    /// and EventCount itself is not one.
    /// </summary>
    EventCount = 13,
}

public enum GameMode
{
    QuickPlay = 0,
    Story = 1,
    Champion = 2,
}

public enum GameState
{
    Playing = 0,
    Stop = 1,
}

public enum GameStateEvent
{
    One = 0,
    Two = 1,
    Three = 2,
    FirstTouch = 3,
    Kill = 4,
    DoubleKill = 5,
    TriKill = 6,
    PanKill = 7,
    UltraKill = 8,
    GodLike = 9,
    Ace = 10,
    Goal = 11,
    Go = 12,
}

public enum GameType
{
    NormalMatch = 0,
    p1 = 1,
    ShotBallsMatch = 2,
    Deathmatch = 3,
}

public enum GoalKeeperAction
{
    CurveKickBall = 0,
    KickBall = 1,
    SideKickBall = 2,
    MoveToDoor = 3,
    HitEnemy = 4,
    Wait = 5,
    Ready = 6,
}

public enum GoalKeeperDoing
{
    RandomMove = 0,
    Defence = 1,
}

public enum GoodType
{
    Coin = 0,
    Gem = 1,
}

public enum MoveDirection
{
    Car = 0,
    Camera = 1,
}

public delegate void OnFullSCreenExitClosedListener();

/// <summary>
/// Handlers receive the skuId string as their only argument.
/// </summary>
public delegate void OnPurcasePackageSuccess(string skuId);

public enum PropAttackType
{
    Front = 0,
    FrontALL = 1,
    Player = 2,
    AroundCars = 3,
}

/// <summary>
/// NULL = 0 gives the default value a named member, so an unset prop field reads as NULL.
/// </summary>
public enum PropType
{
    NULL = 0,
    SpeedBallSmall = 1,
    SpeedBallBig = 2,
    Shield = 3,
    Missile = 4,
    Ice = 5,
    Wave = 6,
    Spike = 7,
    Claw = 8,
    SeekMissile = 9,
    Mine = 10,
    SolidDoor = 11,
    TimeStop = 12,
}

/// <summary>
/// Members are spaced by 100 rather than numbered in sequence, so a plain cast of 1 or 2 matches no
/// member.
/// </summary>
public enum Quality
{
    None = 0,
    Low = 100,
    Medium = 200,
    High = 300,
}

/// <summary>
/// Values are gapped (0, 10, 30, 40, 60), so members cannot be walked by incrementing an int.
/// </summary>
public enum RaceTypeEnum
{
    Sprint = 0,
    Circuit = 10,
    TimeAttack = 30,
    LapKnockout = 40,
    Speedtrap = 60,
}

public enum StateID
{
    NullStateID = 0,
    GoalKeeperBasic = 1,
    AttackPlayer = 2,
}

public enum TeamColor
{
    Red = 0,
    Blue = 1,
}

public enum UICarState
{
    Wait = 0,
    Rotation = 1,
    RotateToTarget = 2,
    Drag = 3,
}

/// <summary>
/// Has a single member, Uniform, which is also the default value.
/// </summary>
public enum UIChangeType
{
    Uniform = 0,
}

/// <summary>
/// Any method taking one int and returning nothing fits this delegate.
/// </summary>
public delegate void Void_Int_Delegate(int num);

public enum WheelLocationEnum
{
    Front = 0,
    Rear = 1,
    Trailer = 2,
}

/// <summary>
/// Values run from 0 to 26 with no gaps, so each member can also serve as an index into a 27-slot
/// array.
/// </summary>
public enum WindowName
{
    GameWin = 0,
    MainWin = 1,
    QuickPlayWin = 2,
    QuickPlayInfoWin = 3,
    PauseWin = 4,
    ResultWin = 5,
    LevelResultWin = 6,
    SettingWin = 7,
    StoryModeChapterWin = 8,
    StoryModeLevelWin = 9,
    StoryModeInfoWin = 10,
    LeagueMenuWin = 11,
    ChampionShipWin = 12,
    LuckyWheelWin = 13,
    DailyBonusWin = 14,
    GarageWin = 15,
    AchievementWin = 16,
    QuestWin = 17,
    PlayerInfoWin = 18,
    ExitWin = 19,
    SaleWin = 20,
    SelectWeapon = 21,
    SelectItem = 22,
    ChampionShipInfoWin = 23,
    RateWin = 24,
    ShopWin = 25,
    HalfTimeWin = 26,
}

public enum eAIBehavior
{
    Normal = 0,
    UnConfident = 1,
    Aggresive = 2,
}

/// <summary>
/// Numbering starts at 1, so an unassigned field of this type holds 0, which names no member. The
/// same holds for eAISpawnMode, eAISpawnOrder, eCheckpointItemType and eSpeedTrapMode.
/// </summary>
public enum eAINamingMode
{
    Random = 1,
    Order = 2,
    FromRacerRegister = 3,
}

public enum eAIProLevel
{
    Novice = 0,
    Intermediate = 1,
    Pro = 2,
    Custom = 3,
}

public enum eAIRivalPosition
{
    NoRival = 0,
    Right = 1,
    Left = 2,
}

public enum eAIRoadPosition
{
    UnKnown = 0,
    Right = 1,
    Left = 2,
}

public enum eAISpawnMode
{
    Random = 1,
    OneTimeEach = 2,
}

public enum eAISpawnOrder
{
    Random = 1,
    Order = 2,
}

public enum eAIStress
{
    Normal = 0,
    Relaxed = 1,
    Awared = 2,
    Stressed = 3,
}

public enum eCheckpointItemType
{
    Checkpoint = 1,
    Sector = 2,
    SpeedTrap = 3,
}

public enum eSpeedTrapMode
{
    HighestTotalSpeed = 1,
    HighestSpeed = 2,
}

public enum eSteerSmoothingMode
{
    Basic = 0,
    FPSBased = 1,
}
