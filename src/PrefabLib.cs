/*
 * Shared store, set in Awake, of the tree and animal prefabs that Tile picks from at random and of
 * the tile colours ReColor applies.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabLib : MonoBehaviour
{
    public static PrefabLib Lib;
    public List<GameObject> Trees = new List<GameObject>();
    public List<GameObject> Animals = new List<GameObject>();
    public GameObject SafeZoneLabel;
    public Color TileSafeZone;
    public Color TileNeutral;
    public Color TileWater;
    public Color TileOnFire;
    public Color TileFirePutOff;
    private void Awake()
    {
        Lib = this;
    }
    
}
