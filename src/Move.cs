/*
 * Records one change: an ID, the tile, and that tile's earlier state.
 */
using UnityEngine;

public class Move {

    public int ID;
    public Tile Tile;
    public Tile.TileState Previous;

    public Move(int id, Tile tile, Tile.TileState previousState)
    {
        ID = id;
        this.Tile = tile;
        Previous = previousState;
    }
}
