/*
 * Tile that starts powered and pushes its signal into the grid, but never takes a signal from its
 * neighbours.
 */
using System.Collections.Generic;
using PrineRex.Utils.Math;

public class SourceTileModel : TileModel {
    public SourceTileModel(int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, LevelModel levelModel) : base(id, position, rotation, connectionLayers, TileType.Source, levelModel) {
        // Each layer starts at its target value, so a source counts as energized from the start.
        if (connectionLayers != null) {
            foreach (var layer in connectionLayers) {
                layer.value = layer.targetValue;
            }
        }
    }

    /// <summary>
    /// Keeps the layer values and clears only the visited flags, so a source stays powered when the
    /// level is deenergized.
    /// </summary>
    public override void Deenergize() {
        foreach (var layer in this.rotatedConnectionLayers) {
            layer.recursivelyChecked = false;
        }
    }

    public void RecursivelyEnergize() {
        foreach (var layer in this.rotatedConnectionLayers) {
            base.RecursivelyEnergize(layer.value, Point2D.zero, new List<int>());
        }
    }

    /// <summary>
    /// Returning false stops a neighbour's flood fill at the source.
    /// </summary>
    public override bool RecursivelyEnergize(int value, PrineRex.Utils.Math.Point2D connection, List<int> conflictedValues) {
        return false;
    }
}
