/*
 * Builds tile models of the right subclass from loose values or from a serialized record, and
 * turns a tile back into a record. Each path works on a deep clone of the layer list. The returned
 * tile still needs TileModel.Initialize before its rotated layers exist.
 */
using System.Collections.Generic;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;

public static class TileFactory {
    public static TileModel CreateTileModel(TileType tileType, int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, LevelModel levelModel) {
        switch (tileType) {
            case TileType.Standard:
            case TileType.Destination:
            case TileType.Multicolor:
            case TileType.ForcedColor:
            // These types share the base model and differ only in the stored tileType.
            case TileType.Star: {
                    var layersClone = connectionLayers.DeepClone();
                    return new TileModel(id, position, rotation, layersClone, tileType, levelModel);
                }
            case TileType.Source: {
                    var layersClone = connectionLayers.DeepClone();
                    return new SourceTileModel(id, position, rotation, layersClone, levelModel);
                }
            case TileType.Wifi: {
                    var layersClone = connectionLayers.DeepClone();
                    return new WifiTileModel(id, position, rotation, layersClone, levelModel);
                }
            // Unknown tile types give null, so callers must check the result.
            default:
                return null;
        }
    }

    /// <summary>
    /// The layers are cloned here and again inside the overload above.
    /// </summary>
    public static TileModel CreateTileModel(SerializedTileModel serializedTileModel, LevelModel levelModel) {
        return CreateTileModel(serializedTileModel.tileType, serializedTileModel.id,
        serializedTileModel.position, serializedTileModel.rotation, serializedTileModel.connectionLayers.DeepClone(), levelModel);
    }

    /// <summary>
    /// Stores the unrotated layers with the current rotation, so loading rebuilds the rotated view
    /// from both.
    /// </summary>
    public static SerializedTileModel SerializeTileModel(TileModel tileModel) {
        return new SerializedTileModel(tileModel.tileType, tileModel.position, tileModel.id, tileModel.rotation, tileModel.connectionLayers.DeepClone());
    }
}
