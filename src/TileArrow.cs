/*
 * Pairs an arrow object with the tile it points at.
 */
using UnityEngine;

public class TileArrow
{
	public GameObject Arrow;
	public Tile Tile;
}
