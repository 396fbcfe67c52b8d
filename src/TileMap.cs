/*
 * Sorts the map's child tiles into water and safe-zone lists in Awake, so Arrows.Start can read
 * them; tiles that later become safe zones add themselves.
 */
using Assets.Source;
using System.Collections.Generic;
using UnityEngine;

public class TileMap : MonoBehaviour
{
    [HideInInspector]
    public List<Tile> SafeZoneTiles = new List<Tile>();
    [HideInInspector]
    public List<Tile> WaterTiles = new List<Tile>();
    /// <summary>
    /// Shared instance read by Arrows and Tile.
    /// </summary>
    public static TileMap Tilemap; 
    private void Awake()
    {
        Tilemap = this;
        foreach (var v in transform.GetChildrenComponents<Tile>())
        {
            if(v.Type == TileType.Water)
            {
                WaterTiles.Add(v);
            }
            if (v.Type == TileType.SafeZone)
            {
                SafeZoneTiles.Add(v);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
