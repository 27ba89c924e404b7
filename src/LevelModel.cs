/*
 * Holds a level grid of tiles and keeps typed lists of destination, source, wifi and star tiles in
 * step with the grid as tiles are added or popped. Lookups by position, by id, or by position plus
 * a direction offset return null for empty or off-grid cells. This lets the tile models' recursive
 * walks call GetTileByPositionAndConnection on every neighbour without checking bounds themselves.
 * The size, id and empty-cell helpers scan the whole grid, so each costs width times height.
 */
using System;
using System.Collections.Generic;
using PrineRex.Utils.Math;
using PrineRex.Utils.Structures;

public class LevelModel {
    /// <summary>
    /// Jagged array where the first index is x (0 to size.x-1) and the second is y; a null entry is
    /// an empty cell.
    /// </summary>
    private TileModel[][] tiles;

    public PrineRex.Utils.Math.Point2D size { get; private set; }

    public System.Collections.Generic.List<WifiTileModel> wifiTiles { get; private set; }
    public System.Collections.Generic.List<SourceTileModel> sourceTiles { get; private set; }
    public System.Collections.Generic.List<TileModel> destinationTiles { get; private set; }
    public System.Collections.Generic.List<TileModel> starTiles { get; private set; }
    /// <summary>
    /// Unlike the typed lists, this one has a public setter, and this class only resets it and
    /// never fills it.
    /// </summary>
    public System.Collections.Generic.List<int> tileIDOrder { get; set; }

    public LevelModel(PrineRex.Utils.Math.Point2D size) {
        this.size = size;
        this.Initialize();
    }

    /// <summary>
    /// Allocates an empty size.x by size.y grid and fresh lists, dropping any tiles added before;
    /// the constructor calls it, so calling it again clears the level.
    /// </summary>
    public void Initialize() {
        this.tiles = new TileModel[this.size.x][];
        for (var i = 0; i < this.size.x; i++) {
            this.tiles[i] = new TileModel[this.size.y];
        }
        this.destinationTiles = new System.Collections.Generic.List<TileModel>();
        this.sourceTiles = new System.Collections.Generic.List<SourceTileModel>();
        this.wifiTiles = new System.Collections.Generic.List<WifiTileModel>();
        this.starTiles = new System.Collections.Generic.List<TileModel>();
        this.tileIDOrder = new System.Collections.Generic.List<int>();
    }

    /// <summary>
    /// Resets the visited flag on every tile's layers. Recursive walks stop at layers already
    /// flagged, so this must run before each new walk; pass false to clear the unrotated layers
    /// used by the tile-order walk.
    /// </summary>
    public void ClearRecursiveCheck(bool rotated = true) {
        for (var i = 0; i < this.size.x; i++) {
            for (var j = 0; j < this.size.y; j++) {
                var tile = this.GetTile(i, j);
                if (tile != null) {
                    tile.ClearRecursiveCheck(rotated);
                }
            }
        }
    }

    /// <summary>
    /// Throws if the cell is taken, so a position holds at most one tile; a position outside the
    /// grid throws from the array index instead.
    /// </summary>
    public void AddTile(TileModel tile) {
        if (this.tiles[tile.position.x][tile.position.y] != null) {
            throw new System.Exception("Already occupied!");
        }
        this.tiles[tile.position.x][tile.position.y] = tile;
        // Other tile types are stored only in the grid.
        switch (tile.tileType) {
            case TileType.Destination:
                this.destinationTiles.Add(tile);
                break;
            case TileType.Source:
                this.sourceTiles.Add(tile as SourceTileModel);
                break;
            case TileType.Wifi:
                this.wifiTiles.Add(tile as WifiTileModel);
                break;
            case TileType.Star:
                this.starTiles.Add(tile);
                break;
        }
    }

    /// <summary>
    /// No bounds check here, so an off-grid position throws; GetTileByPositionAndConnection
    /// validates first.
    /// </summary>
    public TileModel GetTile(PrineRex.Utils.Math.Point2D position) {
        return this.tiles[position.x][position.y];
    }

    public TileModel GetTile(int i, int j) {
        return this.GetTile(new PrineRex.Utils.Math.Point2D(i, j));
    }

    public TileModel PopTile(PrineRex.Utils.Math.Point2D position) {
        return PopTile(position.x, position.y);
    }

    /// <summary>
    /// Empties the cell and removes the tile from its typed list before returning it; an empty cell
    /// returns null and changes nothing.
    /// </summary>
    public TileModel PopTile(int i, int j) {
        var tile = this.GetTile(i, j);
        if (tile != null) {
            this.tiles[i][j] = null;
        }
        if (tile == null) {
            return null;
        }
        switch (tile.tileType) {
            case TileType.Destination:
                if (this.destinationTiles.Contains(tile)) {
                    this.destinationTiles.Remove(tile);
                }
                break;
            case TileType.Source:
                if (this.sourceTiles.Contains(tile as SourceTileModel)) {
                    this.sourceTiles.Remove(tile as SourceTileModel);
                }
                break;
            case TileType.Wifi:
                if (this.wifiTiles.Contains(tile as WifiTileModel)) {
                    this.wifiTiles.Remove(tile as WifiTileModel);
                }
                break;
            // List.Remove returns false instead of throwing when the tile is absent, so no
            // Contains check is needed.
            case TileType.Star:
                this.starTiles.Remove(tile);
                break;
            default:
                break;
        }
        return tile;
    }

    /// <summary>
    /// Returns -1 for an empty grid, so the result plus one is 0 when no tiles exist.
    /// </summary>
    public int FindHighestTileID() {
        var max = -1;
        for (var i = 0; i < this.size.x; i++) {
            for (var j = 0; j < this.size.y; j++) {
                if (this.tiles[i][j] != null) {
                    if (this.tiles[i][j].id > max)
                        max = this.tiles[i][j].id;
                }
            }
        }
        return max;
    }

    /// <summary>
    /// Linear scan in x-then-y order that returns the first tile with this id, or null; this class
    /// never checks ids for uniqueness.
    /// </summary>
    public TileModel GetTile(int id) {
        for (var i = 0; i < this.size.x; i++) {
            for (var j = 0; j < this.size.y; j++) {
                if (this.tiles[i][j] != null && this.tiles[i][j].id == id) {
                    return this.tiles[i][j];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// True only for 0 &lt;= x &lt; size.x and 0 &lt;= y &lt; size.y; Point2D.minusOne, the
    /// off-grid marker used below, always fails.
    /// </summary>
    public bool ValidatePosition(PrineRex.Utils.Math.Point2D position) {
        if (position.x < 0 || position.x >= this.size.x || position.y < 0 || position.y >= this.size.y) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Positions come out in x-major order: an empty 2 by 2 grid gives (0,0), (0,1), (1,0), (1,1).
    /// </summary>
    public System.Collections.Generic.List<PrineRex.Utils.Math.Point2D> GetEmptyPositions() {
        var list = new List<PrineRex.Utils.Math.Point2D>();

        for (var i = 0; i < this.size.x; i++) {
            for (var j = 0; j < this.size.y; j++) {
                var position = new PrineRex.Utils.Math.Point2D(i, j);
                if (this.GetTile(position) == null) {
                    list.Add(position);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Finds the bounding box of occupied cells and returns (size, shift), where shift is its
    /// lowest corner. Example: tiles only at (2,1) and (4,3) give size (3,3) and shift (2,1).
    /// </summary>
    public PrineRex.Utils.Structures.Tuple<Point2D, Point2D> FindRealContentSizeAndShift() {
        // With no tiles, the starts stay int.MaxValue and the ends stay 0, so the size comes out
        // negative (0 - int.MaxValue + 1) and the shift is int.MaxValue.
        int startX = int.MaxValue, endX = 0,
            startY = int.MaxValue, endY = 0;
        for (var i = 0; i < this.size.x; i++) {
            for (var j = 0; j < this.size.y; j++) {
                if (this.GetTile(i, j) != null) {
                    if (i < startX) {
                        startX = i;
                    }
                    if (i > endX) {
                        endX = i;
                    }
                    if (j < startY) {
                        startY = j;
                    }
                    if (j > endY) {
                        endY = j;
                    }
                }
            }
        }
        return new PrineRex.Utils.Structures.Tuple<Point2D, Point2D>(new Point2D(endX - startX + 1, endY - startY + 1), new Point2D(startX, startY));
    }

    /// <summary>
    /// Tries one offset per DirectionTetra name and keeps those that land on the grid, so a corner
    /// cell gets fewer entries than an inner one.
    /// </summary>
    public List<PrineRex.Utils.Math.Point2D> GetAdjacentPositions(PrineRex.Utils.Math.Point2D position) {
        var list = new List<PrineRex.Utils.Math.Point2D>();

        // The cast of each index assumes the enum values run from 0 to count-1.
        for (int i = 0; i < Enum.GetNames(typeof(DirectionTetra)).Length; i++) {
            var connection = PrineRex.Utils.Math.Point2D.FromDirection((DirectionTetra)i);
            var newPosition = GetPositionByPositionAndConnection(position, connection);
            if (ValidatePosition(newPosition)) {
                list.Add(newPosition);
            }
        }

        return list;
    }

    /// <summary>
    /// Returns null both for an empty neighbour and for an offset that leads off the grid.
    /// </summary>
    public TileModel GetTileByPositionAndConnection(PrineRex.Utils.Math.Point2D position, PrineRex.Utils.Math.Point2D connection) {
        var newPosition = GetPositionByPositionAndConnection(position, connection);
        if (!ValidatePosition(newPosition)) {
            return null;
        }
        return GetTile(newPosition);
    }

    /// <summary>
    /// Off-grid sums collapse to Point2D.minusOne, so the result still has to be validated before
    /// indexing.
    /// </summary>
    public PrineRex.Utils.Math.Point2D GetPositionByPositionAndConnection(PrineRex.Utils.Math.Point2D position, PrineRex.Utils.Math.Point2D connection) {
        var newPosition = position + connection;
        if (!ValidatePosition(newPosition)) {
            return PrineRex.Utils.Math.Point2D.minusOne;
        }
        return newPosition;
    }

    /// <summary>
    /// Inverse of the offset addition above: source (1,1) and destination (2,1) give (1,0). Neither
    /// point is validated.
    /// </summary>
    public PrineRex.Utils.Math.Point2D GetConnectionBySourceAndDestination(PrineRex.Utils.Math.Point2D source, PrineRex.Utils.Math.Point2D destination) {
        return destination - source;
    }
}
