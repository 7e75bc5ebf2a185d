/*
 * Shared named constants for paints, room kinds, menu panels and house levels. Each enum's members
 * take integer values from zero, in the order written here.
 */
using UnityEngine;


public enum PaintName
{
    CayenneBeige,
    CayenneGris,

    BruyereBlanc,
    BruyereFonce,

    GaleBeige,
    GalaFonce,

    Leto,
    Perla,

    GrisSouris,
    GrisAnthracite,

    BlancLisse
}

public enum RoomType
{
    Bathroom,
    Kitchen,
    Attic
}


public enum RoomUI
{
    Bathroom,
    Kitchen,
    Attic,
    KitchenPos,
    Paint,
    Frames,
}

public enum EMenuConfig
{
    Kitchen,
    Bathroom,
    Attic,
    Paint,
    Frame,

    None
}

public enum EHouseSituation
{
    Attic,
    SecondFloor,
    FirstFloor,
    Ground,
    Full
}
