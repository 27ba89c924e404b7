/*
 * Tile linked to every wifi tile in the level. When a walk is accepted here, it is repeated from
 * each wifi tile with Point2D.zero, which enters their first layer, so signal, distance and order
 * jump between wifi tiles as if they were adjacent.
 */
using System.Collections.Generic;
using PrineRex.Utils.Math;

public class WifiTileModel : TileModel {
    public WifiTileModel(int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, LevelModel levelModel) : base(id, position, rotation, connectionLayers, TileType.Wifi, levelModel) { }

    public override bool RecursivelyCountDistance(int distance, PrineRex.Utils.Math.Point2D connection) {
        if (base.RecursivelyCountDistance(distance, connection)) {
            foreach (var wifi in this.levelModel.wifiTiles) {
                // The loop includes this tile; that call stops because distance + 1 is not below
                // its own stored distance.
                wifi.RecursivelyCountDistance(distance + 1, Point2D.zero);
            }
            return true;
        }
        return false;
    }

    public override bool RecursivelyCalculateTileOrder(PrineRex.Utils.Math.Point2D connection, System.Collections.Generic.List<int> tileOrder) {
        if (base.RecursivelyCalculateTileOrder(connection, tileOrder)) {
            foreach (var wifi in this.levelModel.wifiTiles) {
                wifi.RecursivelyCalculateTileOrder(Point2D.zero, tileOrder);
            }
            return true;
        }
        return false;
    }

    public override bool RecursivelyEnergize(int value, PrineRex.Utils.Math.Point2D connection, List<int> conflictedValues) {
        if (base.RecursivelyEnergize(value, connection, conflictedValues)) {
            foreach (var wifi in this.levelModel.wifiTiles) {
                // Broadcasts this tile's first layer state. Calls that bring nothing new,
                // including the one back to this tile, end at the repeated-state check in the base
                // method.
                wifi.RecursivelyEnergize(this.rotatedConnectionLayers[0].value, Point2D.zero, this.rotatedConnectionLayers[0].conflictedValues);
            }
            return true;
        }
        return false;
    }
}
