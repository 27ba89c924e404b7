namespace PrineRex.Utils.Math
{
    /// <summary>
    /// The four sides in the order a quarter turn steps through them.
    /// </summary>
    public enum DirectionTetra
    {
        N,
        E,
        S,
        W
    }
}
