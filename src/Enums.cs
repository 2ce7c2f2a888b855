/*
 * Shared enumerations for game mode, node state, axis, save-file kind, gravity, ad type and search
 * method.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public enum Mode{
    Arcade,
    Classic,
    Endless,
    ClassicHard
}

public enum NodeState
{
    Empty, 
    Captured, 
    Bordered
}

/// <summary>
/// Axis selector that RewardStage passes to SetIndex, for example Vector.X or Vector.Y.
/// </summary>
public enum Vector{
    X, Y, Z
}

/// <summary>
/// Passed to SerializeGameData.GetPath to choose between a mode's data file and its score file.
/// </summary>
public enum FileType{
    Data,
    Map,
    Score
}

public enum Gravity{
    None,
    Up,
    Down,
    Left,
    Right,
    Endless,
    HorizontalPull,
    HorizontalPush,
    VerticalPull,
    VerticalPush,
    HorizontalClockwise,
    HorizontalCounterClockwise,
    VerticalClockwise,
    VerticalCounterClockwise
}

public enum AdsType{
    Banner,
    Interstitial,
    Reward
}

public enum SearchType{
    UAngle,
    DAngle,
    HAngle
}

public enum SearchingMethod{
    Left,
    Right,
    Top,
    Bottom,
    TB
}
