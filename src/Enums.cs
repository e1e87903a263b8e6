// Enums of the project's missions, match states, screens, trucks and colours.
public enum MissionKind
{
    /// <summary>
    /// Board maps Color_Type values to these kinds through its own table, so this order need not
    /// follow the colour enums.
    /// </summary>
    Red, Yellow, Green, Blue, Purple, Orange, Donut, Spiral, Bread, LollyCage, IceCage, Cracker, Bottle,
    Line, Line_Line, Cross_Line, Bomb_Line, Rainbow_Line, Cross, Cross_Cross, Bomb_Cross, Rainbow_Cross,
    Bomb, Bomb_Bomb, Rainbow_Bomb, Rainbow, Rainbow_Rainbow, TimeBomb,
    Wafer, StrawberryCake, ChocolatePiece, MintCake, Parfait, WhiteCake, Hamburger, Bear, IceCream, Jam, S_Tree
}

public enum MissionType { OrderN, OrderS, Wafer, Food, Bear, IceCream, Jam }

public enum FailType { Limit_Move }

public enum StepType { Normal }

public enum MatchState { Play, GameClear, GameFail }

public enum TouchState { Switching, CashItemUse, NotTouch }

/// <summary>
/// Each value indexes GameManager.m_UIList.
/// </summary>
public enum GAMESTATE { WorldMap, ThreeMatch }

public enum TruckAbilityType { MovePlus, ScorePlus, BonusPlus }

public enum ColorType { ORANGE, RED, YELLOW, PURPLE, BLUE, GREEN }

/// <summary>
/// NONE = 0 puts each colour one above its ColorType value (ORANGE is 0 there and 1 here).
/// Board.RefreshSprite subtracts 1 and shows no sprite for NONE.
/// </summary>
public enum Color_Type { NONE, ORANGE, RED, YELLOW, PURPLE, BLUE, GREEN }
