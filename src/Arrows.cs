/*
 * Keeps one arrow sprite for each water and safe-zone tile, tinted by type. Each frame it shows at
 * most two: one for the nearest water tile and one for the nearest safe zone, and each only when
 * that tile is farther than ShowDistance from this object. Start builds the arrows from TileMap's
 * lists, which TileMap fills in Awake. Tiles that become safe zones later register through
 * AddSafeZoneTile.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Source;

public class Arrows : MonoBehaviour
{
    public GameObject ArrowPrefab;
    public static Arrows arrows;
    private List<TileArrow> tileArrows = new List<TileArrow>();
    public float ShowDistance = 20f;
    public float ArrowDistanceFromCenter = 7f;
    public Color Water = Color.blue;
    public Color SafeZone = Color.green;
    void Awake() 
    {
        arrows = this;
    }
    void Start()
    {
        foreach (Tile wt in TileMap.Tilemap.WaterTiles)
        {
            GameObject a = Instantiate(ArrowPrefab);
            a.transform.parent = transform;
            a.GetComponent<SpriteRenderer>().color = Water;
            tileArrows.Add(new TileArrow
            {
                Arrow = a,
                Tile = wt
            });
        }
        foreach(Tile t in TileMap.Tilemap.SafeZoneTiles)
        {
            GameObject a = Instantiate(ArrowPrefab);
            a.transform.parent = transform;
            a.GetComponent<SpriteRenderer>().color = SafeZone;
            tileArrows.Add(new TileArrow
            {
                Arrow = a,
                Tile = t
            });
        }
    }
    public void AddSafeZoneTile(Tile tile)
    {
        GameObject a = Instantiate(ArrowPrefab);
        a.transform.parent = transform;
        a.GetComponent<SpriteRenderer>().color = SafeZone;
        tileArrows.Add(new TileArrow
        {
            Tile = tile,
            Arrow = a,
        }
        );
    }
    private void Update()
    {
        TileArrow waterTile = null;
        TileArrow safeZoneTile = null;
        // Every arrow is hidden first, then a linear scan finds the nearest tile of each type; the
        // first tile of a type seeds the search and skips the comparison.
        foreach (var ta in tileArrows)
        {
            ta.Arrow.SetActive(false);
            if (ta.Tile.Type == TileType.Water)
            {
                if (waterTile == null)
                {
                    waterTile = ta;
                    continue;
                }
                if ((ta.Tile.transform.position - transform.position).magnitude < (waterTile.Tile.transform.position - transform.position).magnitude)
                {
                    waterTile = ta;
                }
            }
            if (ta.Tile.Type == TileType.SafeZone)
            {
                if (safeZoneTile == null)
                {
                    safeZoneTile = ta;
                    continue;
                }
                if ((ta.Tile.transform.position - transform.position).magnitude < (safeZoneTile.Tile.transform.position - transform.position).magnitude)
                {
                    safeZoneTile = ta;
                }
            }
        }
        // With ShowDistance 20, a tile 15 units away keeps its arrow hidden and one 25 units away
        // shows it.
        if ((waterTile.Tile.transform.position - transform.position).magnitude > ShowDistance)
        {
            ShowArrow(waterTile);
        }
        if ((safeZoneTile.Tile.transform.position - transform.position).magnitude > ShowDistance)
        {
            ShowArrow(safeZoneTile);
        }
    }
    void ShowArrow(TileArrow tileArrow)
    {
        tileArrow.Arrow.SetActive(true);
        Vector3 Dir = transform.position.DirVec(tileArrow.Tile.transform.position);
        // Vector3.Angle gives an unsigned 0 to 180 degrees from up, so rightward directions are
        // negated to turn clockwise: Dir (1,0) gives 90, then -90, pointing the arrow right.
        float angle = Vector3.Angle(Vector2.up, Dir);
        if (Dir.x > 0) angle *= -1;
        tileArrow.Arrow.transform.rotation = Quaternion.Euler(0f, 0f, angle);
        // The arrow is placed in local space along that direction, scaled by
        // ArrowDistanceFromCenter.
        tileArrow.Arrow.transform.localPosition = Dir * ArrowDistanceFromCenter;
    }
}
