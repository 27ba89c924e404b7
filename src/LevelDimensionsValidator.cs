/*
 * Rejects a level when the first point of the pair returned by FindRealContentSizeAndShift has an
 * x greater than its y.
 */
using PrineRex.Utils.Math;
using PrineRex.Utils.Structures;

public class LevelDimensionsValidator : LevelValidator
{
    public LevelDimensionsValidator() : base()
    {

    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        Tuple<Point2D, Point2D> size = levelModel.FindRealContentSizeAndShift();
        if (size.first.x > size.first.y)
        {
            return false;
        }
        return true;
    }
}
