/*
 * Models one grid tile as connection layers, each a set of direction offsets that carry a signal
 * value. connectionLayers is the design as laid out, and rotatedConnectionLayers is a turned copy
 * that holds the live state. Initialize must run before anything reads the rotated list, and
 * Rotate or Initialize rebuilds that list from the design, which drops its state. The recursive
 * methods walk the grid through LevelModel from a layer to each neighbour that has the opposite
 * offset, and stop on visited flags or distances, so those must be reset between walks.
 */
using System.Collections.Generic;
using PrineRex.Utils.Math;

public class TileModel {
    /// <summary>
    /// Live copy of connectionLayers with its offsets turned by rotation; it is null until
    /// Initialize runs.
    /// </summary>
    public System.Collections.Generic.List<ConnectionLayer> rotatedConnectionLayers { get; private set; }
    /// <summary>
    /// Design layers in unrotated orientation; AddConnection edits them and
    /// TileFactory.SerializeTileModel writes them out.
    /// </summary>
    public System.Collections.Generic.List<ConnectionLayer> connectionLayers { get; private set; }
    public PrineRex.Utils.Math.Point2D position;
    public int id;
    public TileType tileType;
    public int rotation;
    /// <summary>
    /// Used to find neighbours during the recursive walks.
    /// </summary>
    protected readonly LevelModel levelModel;

    public TileModel(int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, TileType tileType, LevelModel levelModel) {
        this.position = position;
        this.id = id;
        this.connectionLayers = connectionLayers ?? new System.Collections.Generic.List<ConnectionLayer>();
        this.tileType = tileType;
        this.rotation = rotation;
        this.levelModel = levelModel;
    }

    /// <summary>
    /// Order matters: ApplyRotation writes into rotatedConnectionLayers by index, so the list has
    /// to be cloned first.
    /// </summary>
    public void Initialize() {
        CloneConnectionLayers();
        ApplyRotation();
    }

    /// <summary>
    /// A layer holding this offset accepts the value if its target is 0 (any), if the value equals
    /// its target, or if the value is -1 (a conflict).
    /// </summary>
    public bool CanConnect(PrineRex.Utils.Math.Point2D connection, int value) {
        foreach (var layer in this.rotatedConnectionLayers) {
            if (layer.connections.Contains(connection)) {
                if (layer.targetValue == 0 || layer.targetValue == value || value == -1) {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HasConnection(PrineRex.Utils.Math.Point2D connection) {
        foreach (var layer in this.rotatedConnectionLayers) {
            if (layer.connections.Contains(connection)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks the design layers; the tile-order walk uses it, so rotation plays no part there.
    /// </summary>
    public bool HasConnectionUnrotated(PrineRex.Utils.Math.Point2D connection) {
        foreach (var layer in this.connectionLayers) {
            if (layer.connections.Contains(connection)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An offset may appear only once across all layers, and a tile holds at most four offsets in
    /// total; both checks throw before anything changes. Missing layers are padded with empty ones,
    /// so layerNumber 2 on a tile with one layer adds two. ApplyRotation indexes by this list, so
    /// Initialize must run again after a new layer is added.
    /// </summary>
    public void AddConnection(int layerNumber, PrineRex.Utils.Math.Point2D connection) {
        var count = 0;
        foreach (var layer in this.connectionLayers) {
            if (layer.connections.Contains(connection)) {
                throw new System.Exception("Connectioin already exists!");
            }
            count += layer.connections.Count;
        }
        // The count is taken before adding, so a tile with three offsets still takes a fourth.
        if (count >= 4) {
            throw new System.Exception("Connection count per tile exceeded!");
        }
        if (layerNumber >= this.connectionLayers.Count) {
            for (var i = this.connectionLayers.Count; i < layerNumber + 1; i++) {
                this.connectionLayers.Add(new ConnectionLayer());
            }
        }
        this.connectionLayers[layerNumber].connections.Add(connection);
    }

    /// <summary>
    /// Flood fill of a signal value. It finds the layer holding the incoming offset (Point2D.zero
    /// picks the first layer), merges the value into that layer, then pushes the result through
    /// each of the layer's offsets to every neighbour whose opposite side can connect. Returns true
    /// when a layer was found and processed.
    /// </summary>
    public virtual bool RecursivelyEnergize(int value, PrineRex.Utils.Math.Point2D connection, List<int> conflictedValues) {
        foreach (var layer in this.rotatedConnectionLayers) {
            if (layer.connections.Contains(connection) || connection == Point2D.zero) {
                // Stops when this layer already holds the same value and the same conflict set and
                // was visited in this walk; without this check, loops in the grid would recurse
                // forever.
                if (layer.value == value && CompareConflictedLists(conflictedValues, layer.conflictedValues) && layer.recursivelyChecked) {
                    return false;
                }
                layer.recursivelyChecked = true;
                // An unpowered layer takes the value and inherits the sender's conflicts.
                if (layer.value == 0) {
                    layer.value = value;
                    AdjustConflictedList(layer.conflictedValues, conflictedValues);
                }
                else if (layer.value != value || value == -1) {
                    if (value != -1 && !layer.conflictedValues.Contains(value)) {
                        layer.conflictedValues.Add(value);
                    }
                    if (layer.value != -1 && !layer.conflictedValues.Contains(layer.value)) {
                        layer.conflictedValues.Add(layer.value);
                    }
                    layer.value = -1;
                    AdjustConflictedList(layer.conflictedValues, conflictedValues);
                }
                // A matching value skips both branches above and is passed on unchanged.
                foreach (var c in layer.connections) {
                    var tile = this.levelModel.GetTileByPositionAndConnection(this.position, c);
                    if (tile != null)
                        if (tile.CanConnect(c.Opposite(), layer.value))
                            tile.RecursivelyEnergize(layer.value, c.Opposite(), layer.conflictedValues);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stores in each reached layer the smallest step count from the start, following any neighbour
    /// with the opposite offset regardless of value. A layer is skipped when its stored distance is
    /// not -1 and is no larger than the new one. SetDistance(-1) must therefore run on every tile
    /// first, because the default of 0 would stop the walk at the first layer.
    /// </summary>
    public virtual bool RecursivelyCountDistance(int distance, PrineRex.Utils.Math.Point2D connection) {
        foreach (var layer in this.rotatedConnectionLayers) {
            if (layer.connections.Contains(connection) || connection == Point2D.zero) {
                if (layer.distance != -1 && distance >= layer.distance) {
                    return false;
                }
                layer.distance = distance;
                TileModel tile = null;
                foreach (var c in layer.connections) {
                    tile = this.levelModel.GetTileByPositionAndConnection(this.position, c);
                    if (tile != null && tile.HasConnection(c.Opposite())) {
                        tile.RecursivelyCountDistance(distance + 1, c.Opposite());
                    }
                }
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Records tile ids in first-visit order through the design layers. ClearRecursiveCheck(false)
    /// must run on the level first, because a flagged layer ends the walk. A tile reached again
    /// through another layer is not added twice.
    /// </summary>
    public virtual bool RecursivelyCalculateTileOrder(PrineRex.Utils.Math.Point2D connection, System.Collections.Generic.List<int> tileOrder) {
        foreach (var layer in this.connectionLayers) {
            if (layer.connections.Contains(connection) || connection == Point2D.zero) {
                if (layer.recursivelyChecked) {
                    return false;
                }
                layer.recursivelyChecked = true;
                if (!tileOrder.Contains(this.id)) {
                    tileOrder.Add(this.id);
                }
                TileModel tile = null;
                foreach (var c in layer.connections) {
                    tile = this.levelModel.GetTileByPositionAndConnection(this.position, c);
                    if (tile != null && tile.HasConnectionUnrotated(c.Opposite())) {
                        tile.RecursivelyCalculateTileOrder(c.Opposite(), tileOrder);
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// true clears the live layers, false the design layers.
    /// </summary>
    public void ClearRecursiveCheck(bool rotated = true) {
        foreach (var layer in rotated ? this.rotatedConnectionLayers : this.connectionLayers) {
            layer.recursivelyChecked = false;
        }
    }

    /// <summary>
    /// Returns the live layers to unpowered: value 0, no conflicts, not visited.
    /// </summary>
    public virtual void Deenergize() {
        foreach (var layer in rotatedConnectionLayers) {
            layer.recursivelyChecked = false;
            layer.value = 0;
            layer.conflictedValues.Clear();
        }
    }

    public void SetDistance(int distance) {
        foreach (var layer in this.rotatedConnectionLayers) {
            layer.distance = distance;
        }
    }

    /// <summary>
    /// True only when every live layer holds a positive value; a conflict (-1) or 0 fails it, and a
    /// tile with no layers counts as energized.
    /// </summary>
    public bool IsEnergized() {
        var result = true;
        foreach (var layer in this.rotatedConnectionLayers) {
            result &= layer.value > 0;
        }
        return result;
    }

    private void CloneConnectionLayers() {
        this.rotatedConnectionLayers = new System.Collections.Generic.List<ConnectionLayer>();
        foreach (var layer in this.connectionLayers) {
            this.rotatedConnectionLayers.Add(layer.DeepClone());
        }
    }

    public void Rotate() {
        // Wraps at the number of DirectionTetra names, so with four names rotation 3 becomes 0.
        this.rotation = (rotation + 1) % System.Enum.GetNames(typeof(PrineRex.Utils.Math.DirectionTetra)).Length;
        ApplyRotation();
    }

    /// <summary>
    /// Each rotated layer is rebuilt from its design layer, so value, conflicts, distance and
    /// visited flag revert to the design layer's values.
    /// </summary>
    private void ApplyRotation() {
        for (var i = 0; i < connectionLayers.Count; i++) {
            this.rotatedConnectionLayers[i] = RotateConnectionLayer(this.connectionLayers[i], this.rotation);
        }
    }

    private ConnectionLayer RotateConnectionLayer(ConnectionLayer layerToRotate, int rot) {
        var newConns = new System.Collections.Generic.List<PrineRex.Utils.Math.Point2D>();
        foreach (var conn in layerToRotate.connections) {
            newConns.Add(RotateConnection(conn, rot));
        }
        var layer = layerToRotate.DeepClone();
        layer.connections = newConns;
        return layer;
    }

    /// <summary>
    /// Turns an offset by rot steps: it converts the offset to a direction, adds rot, wraps by the
    /// enum's name count and converts back.
    /// </summary>
    private PrineRex.Utils.Math.Point2D RotateConnection(PrineRex.Utils.Math.Point2D connectionToRotate, int rot) {
        return PrineRex.Utils.Math.Point2D.FromDirection((DirectionTetra)(((int)connectionToRotate.ToDirection() + rot) % System.Enum.GetNames(typeof(DirectionTetra)).Length));
    }

    /// <summary>
    /// Judges only the first design layer. Four offsets, or a multicolor tile whose first two
    /// offsets are opposite, pass at any rotation. Other two-offset tiles need an even rotation if
    /// straight or multicolor, and rotation 0 if bent. Any other count needs 0. Example: offsets
    /// (1,0) and (-1,0) pass at rotation 2 and fail at 1. Needs at least one layer, and a
    /// multicolor tile needs at least two offsets in it.
    /// </summary>
    public bool IsProperlyRotated() {
        if (connectionLayers[0].connections.Count == 4
          || (tileType == TileType.Multicolor && connectionLayers[0].connections[0] == connectionLayers[0].connections[1].Opposite())) {
            return true;
        }

        if (connectionLayers[0].connections.Count != 2 && rotation != 0) {
            return false;
        }

        if (connectionLayers[0].connections.Count == 2 && connectionLayers[0].connections[0] == connectionLayers[0].connections[1].Opposite() || tileType == TileType.Multicolor) {
            if (rotation % 2 != 0) {
                return false;
            }
        }

        if (connectionLayers[0].connections.Count == 2) {
            if (connectionLayers[0].connections[0] != connectionLayers[0].connections[1].Opposite() && tileType != TileType.Multicolor && rotation != 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Order-insensitive equality; it relies on neither list holding duplicates, which the Contains
    /// checks before each add keep true.
    /// </summary>
    private bool CompareConflictedLists(List<int> first, List<int> second) {
        if (first.Count != second.Count) {
            return false;
        }
        foreach (var i in first) {
            if (!second.Contains(i)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Adds each missing template value, then sorts, so equal sets end up in the same order.
    /// </summary>
    private void AdjustConflictedList(List<int> toAdjust, List<int> template) {
        foreach (var i in template) {
            if (!toAdjust.Contains(i)) {
                toAdjust.Add(i);
            }
        }
        toAdjust.Sort();
    }
}
