/*
 * Tile categories with fixed integer values, plus three player activity states.
 */
using UnityEngine;

public enum TileType
{
    SafeZone = 0,
    Neutral = 1,
    FirePutOff = 2,
    OnFire = 3,
    Water = 4
}

public enum PlayerState
{
    PickingAnimal,
    SuckingWater,
    Idle
}
