/*
 * Plain data shapes for stored levels and tile wiring. A serialized level is an id, a grid size
 * and serialized tiles, and each tile carries its type, position, id, rotation and connection
 * layers. A ConnectionLayer is both design data (its offsets and target value) and the live state
 * that the tile models change while energizing and measuring distance.
 */
using System;
using System.Collections.Generic;
using PrineRex.Api;
using PrineRex.LevelPacks;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using UnityEngine;

public class SerializedLevelModel : LevelConfig {
    public int id;
    public Point2D size;
    public List<SerializedTileModel> serializedTiles;
}

/// <summary>
/// A layer's current signal is value: 0 means unpowered, and -1 means different values met there,
/// with those values kept in conflictedValues.
/// </summary>
[Serializable]
public class ConnectionLayer : IDeepCloneable<ConnectionLayer> {
    public int value;
    public List<int> conflictedValues;
    /// <summary>
    /// A target of 0 accepts any incoming value in TileModel.CanConnect.
    /// </summary>
    public int targetValue;
    public List<Point2D> connections;
    public bool recursivelyChecked;
    /// <summary>
    /// TileModel.RecursivelyCountDistance treats -1 as not yet measured.
    /// </summary>
    public int distance;

    public ConnectionLayer() {
        this.value = 0;
        this.connections = new List<Point2D>();
        this.conflictedValues = new List<int>();
    }

    public ConnectionLayer(int value, int targetValue, List<Point2D> connections) {
        this.value = value;
        this.connections = connections ?? new System.Collections.Generic.List<PrineRex.Utils.Math.Point2D>();
        this.conflictedValues = new List<int>();
        this.targetValue = targetValue;
    }

    /// <summary>
    /// Copies every field and rebuilds both lists, so editing the clone's offsets or conflicts
    /// leaves this layer untouched.
    /// </summary>
    public ConnectionLayer DeepClone() {
        var newLayer = new ConnectionLayer();
        newLayer.value = this.value;
        newLayer.targetValue = this.targetValue;
        newLayer.recursivelyChecked = this.recursivelyChecked;
        newLayer.distance = this.distance;
        newLayer.connections = new List<Point2D>();
        foreach (var conn in this.connections) {
            newLayer.connections.Add(new Point2D(conn.x, conn.y));
        }
        newLayer.conflictedValues = new List<int>();
        foreach (var val in this.conflictedValues) {
            newLayer.conflictedValues.Add(val);
        }

        return newLayer;
    }
}

/// <summary>
/// A null layer list becomes an empty one, so readers can iterate without a null check.
/// </summary>
[Serializable]
public class SerializedTileModel {
    public Point2D position;
    public int id;
    public TileType tileType;
    public int rotation;
    public System.Collections.Generic.List<ConnectionLayer> connectionLayers;

    public SerializedTileModel(TileType tileType, Point2D position, int id, int rotation, List<ConnectionLayer> connectionLayers) {
        this.position = position;
        this.id = id;
        this.connectionLayers = connectionLayers ?? new System.Collections.Generic.List<ConnectionLayer>();
        this.tileType = tileType;
        this.rotation = rotation;
    }
}
