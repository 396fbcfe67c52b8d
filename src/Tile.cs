/*
 * A map tile whose type decides its colour, contents and role. Start colours it, places one or two
 * trees on every non-water tile, burning only on OnFire tiles, and adds a weight label to safe
 * zones. A burning tile turns FirePutOff and spawns animals once none of its trees has fire left.
 * Water shots call AddGrowingUnit to turn neutral tiles step by step into safe zones, and
 * PutAnimal tracks how much animal weight a safe zone holds.
 */
using Assets.Source;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Tile : MonoBehaviour
{
    public TileType Type = TileType.Neutral;
    [HideInInspector]
    public float TileAnimalWeight;
    public float MaxTileAnimalWeight = 20f;
    private List<Tree> trees = new List<Tree>();
    private List<Vector3> cPoses = new List<Vector3>();
    public int UnitsToMakeSafeZone = 100;
    private TextMeshPro safeZoneLabel;
    private int SafeZoneGrowingUnits = 0;
    private SpriteRenderer renderer;
    private void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        Vector3 pos = transform.localPosition;
        Vector4 posV = new Vector4(pos.x / 10, Mathf.Abs(pos.y / 10));
        renderer.material.SetVector("_Position", posV);
        ReColor();
        if (Type !=  TileType.Water)
        {
            // Range with int bounds excludes the top, so this gives 1 or 2 trees.
            GenerateTrees(UnityEngine.Random.Range(1, 3), Type != TileType.OnFire);
        }
        if(Type == TileType.SafeZone)
        {
            GenerateSafeZoneLabel();
        }
        
    }
    private void Update()
    {
        if (Type == TileType.OnFire && FirePutOff())
        {
            Type = TileType.FirePutOff;
            ReColor();
            // Runs once, since the type change stops the check from matching again; again 1 or 2
            // animals.
            GenerateAnimals(UnityEngine.Random.Range(1, 3));
        }
        if (safeZoneLabel != null)
        {
            safeZoneLabel.text = $"{TileAnimalWeight}/{MaxTileAnimalWeight}";
        }
    }
    void UpdateNeutralColor()
    {

    }
    void ReColor()
    {
        switch (Type)
        {
            case TileType.SafeZone:
                renderer.color = PrefabLib.Lib.TileSafeZone;
                break;
            case TileType.OnFire:
                renderer.color = PrefabLib.Lib.TileOnFire;
                break;
            case TileType.Water:
                renderer.color = PrefabLib.Lib.TileWater;
                break;
            case TileType.FirePutOff:
                renderer.color = PrefabLib.Lib.TileFirePutOff;
                break;
            default:
                // Neutral tiles blend toward the safe-zone colour by growth; the float cast avoids
                // integer division, so 25 of 100 units gives 0.25.
                renderer.color = Color.Lerp(PrefabLib.Lib.TileNeutral, PrefabLib.Lib.TileSafeZone, (float)SafeZoneGrowingUnits / UnitsToMakeSafeZone);
                break;
        }
    }
    bool FirePutOff()
    {
        // True when no tree has fire left, including when the tile has no trees.
        for (int i = 0; i < trees.Count; i++)
        {
            if (trees[i].FireLevel > 0)
            {
                return false;
            }
        }
        return true;
    }

    public static Tile GetTile(Vector2 pos)
    {
        // A zero-direction ray reports colliders containing the point; the first one with a Tile
        // wins, and null means no tile is there.
        foreach (var rch in Physics2D.RaycastAll(pos, Vector2.zero))
        {
            Tile tile;
            if (rch.collider != null)
            if (rch.collider.TryGetComponent(out tile))
            {
                return tile;
            }
        }
        return null;
    }
    public void GenerateSafeZoneLabel()
    {
        GameObject slabelGO = Instantiate(PrefabLib.Lib.SafeZoneLabel);
        slabelGO.transform.parent = transform;
        slabelGO.transform.localPosition = Vector3.zero;
        safeZoneLabel = slabelGO.GetComponent<TextMeshPro>();
    }
    public void GenerateTrees(int amount, bool FireOff = false)
    {
        // Positions are local offsets inside a 4.5-unit square, at least 3 apart, one for each
        // tree.
        Vector3[] poses = GetRandomPoses(amount, 4.5f, 3);
        for (int i = 0; i < amount; i++)
        {
            GameObject a = Instantiate(PrefabLib.Lib.Trees.RandomItem());
            Tree tree = a.GetComponent<Tree>();
            trees.Add(tree);
            if (FireOff)
            {
                tree.PutOffFire();
            }
            a.transform.parent = transform;
            a.transform.localPosition = poses[i];
        }
    }

   
    public void GenerateAnimals(int amount)
    {
        Vector3[] poses = GetRandomPoses(amount, 4.5f, 3);
        for (int i = 0; i < amount; i++)
        {
            GameObject a = Instantiate(PrefabLib.Lib.Animals.RandomItem());
            a.transform.parent = transform;
            a.transform.localPosition = poses[i];
        }
    }
    public Vector3[] GetRandomPoses(int amount, float scale, float distanceBetweenPoses = 0f)
    {
        // Rejection sampling: a point too close to an accepted one is discarded and the index
        // stepped back to retry, so the result holds exactly amount points; cPoses is scratch
        // state cleared before returning so calls don't mix.
        for (int i = 0; i < amount; i++)
        {
            Vector3 pos = Vector3.zero;
            pos.x = UnityEngine.Random.value * scale;
            pos.y = UnityEngine.Random.value * scale;
            bool notFree = false;
            for (int j = 0; j < cPoses.Count; j++)
            {
                if ((pos - cPoses[j]).magnitude < distanceBetweenPoses)
                {
                    notFree = true;
                }
            }
            if (!notFree)
            {
                cPoses.Add(pos);
            }
            else
            {
                --i;
            }
        }
        Vector3[] ret = cPoses.ToArray();
        cPoses.Clear();
        return ret;
    }
    public bool PutAnimal(AnimalInfo animal)
    {
        // A safe zone at 18 of 20 accepts weight 2 and refuses weight 3.
        if (animal.Weight + TileAnimalWeight <= MaxTileAnimalWeight)
        {
            TileAnimalWeight += animal.Weight;
            return true;
        }
        return false;
    }
    public bool AddGrowingUnit(int amount)
    {
        // Only neutral tiles that are still growing count; the clamp caps any overshoot at
        // UnitsToMakeSafeZone.
        if (SafeZoneGrowingUnits < UnitsToMakeSafeZone && Type == TileType.Neutral)
        {
            SafeZoneGrowingUnits = Mathf.Clamp(SafeZoneGrowingUnits + amount, 0, UnitsToMakeSafeZone);
            ReColor();
            // Returns true only on the call that converts the tile, after registering it with
            // TileMap and Arrows so it gets an arrow and joins the safe-zone list.
            if (SafeZoneGrowingUnits == UnitsToMakeSafeZone)
            {
                Type = TileType.SafeZone;
                GenerateSafeZoneLabel();
                TileMap.Tilemap.SafeZoneTiles.Add(this);
                Arrows.arrows.AddSafeZoneTile(this);
                return true;
            }
            return false;
        }
        return false;
    }
}
