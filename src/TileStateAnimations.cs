/*
 * Sequencer steps that drive TileView state changes (energize, deenergize, conflict, win, hint),
 * each returning the float its view method returns. Multicolor tiles go to the MulticolorTileView
 * overloads with a layer2 flag that chooses which of their layers to change. Other views never
 * receive that flag.
 */
using System.Collections.Generic;
using PrineRex.Utils.AnimationSequencer;
using UnityEngine;

public class EnergizeAnimation : BaseAnimation<TileView> {
    private bool layer2;
    private Color color;

    public EnergizeAnimation(Color color, bool layer2) {
        this.color = color;
        this.layer2 = layer2;
    }

    /// <summary>
    /// The cast expects any view reporting Multicolor to be a MulticolorTileView; if it is not, the
    /// cast gives null and the call throws.
    /// </summary>
    protected override float Execute(TileView target) {
        if (target.tileType == TileType.Multicolor) {
            return (target as MulticolorTileView).Energize(this.color, true, this.layer2);
        } else {
            return target.Energize(this.color, true);
        }
    }
}

public class DeenergizeAnimation : BaseAnimation<TileView> {
    private bool layer2;
    private Color color;

    public DeenergizeAnimation(Color color, bool layer2) {
        this.color = color;
        this.layer2 = layer2;
    }

    /// <summary>
    /// Same dispatch as EnergizeAnimation, with the same cast requirement.
    /// </summary>
    protected override float Execute(TileView target) {
        if (target.tileType == TileType.Multicolor) {
            return (target as MulticolorTileView).Deenergize(this.color, true, this.layer2);
        } else {
            return target.Deenergize(this.color, true);
        }
    }
}

public class EnergizeConflictedAnimation : BaseAnimation<TileView> {
    private bool layer2, conflicted;
    private List<Color> colors;

    public EnergizeConflictedAnimation(List<Color> colors, bool conflicted, bool layer2) {
        this.colors = colors;
        this.conflicted = conflicted;
        this.layer2 = layer2;
    }

    /// <summary>
    /// Passes a whole colour list and a conflicted flag instead of a single colour.
    /// </summary>
    protected override float Execute(TileView target) {
        if (target.tileType == TileType.Multicolor) {
            return (target as MulticolorTileView).EnergizeConflicted(this.colors, this.conflicted, this.layer2);
        } else {
            return target.EnergizeConflicted(this.colors, this.conflicted);
        }
    }
}

public class WinAnimation : BaseAnimation<TileView> {
    private bool layer2;
    private Color color;

    public WinAnimation(Color color, bool layer2) {
        this.color = color;
        this.layer2 = layer2;
    }

    /// <summary>
    /// Win takes no animate flag, while Energize and Deenergize are always called with true in this
    /// file.
    /// </summary>
    protected override float Execute(TileView target) {
        if (target.tileType == TileType.Multicolor) {
            return (target as MulticolorTileView).Win(this.color, this.layer2);
        } else {
            return target.Win(this.color);
        }
    }
}

public class HintAnimation : BaseAnimation<TileView> {
    public HintAnimation() {
    }

    /// <summary>
    /// Ignores the tile type, so every view handles the hint the same way.
    /// </summary>
    protected override float Execute(TileView target) {
        return target.AnimateHint();
    }
}
