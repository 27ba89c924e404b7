/*
 * Sequencer step that turns a TileView by the stored rotation and passes on the float that
 * TileView.Rotate returns.
 */
using PrineRex.Utils.AnimationSequencer;

public class RotationAnimation : BaseAnimation<TileView> {
    private float rotation;

    public RotationAnimation(float rotation) {
        this.rotation = rotation;
    }

    protected override float Execute(TileView target) {
        return target.Rotate(this.rotation);
    }
}
