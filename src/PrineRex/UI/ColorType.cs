namespace PrineRex.UI
{
    /// <summary>
    /// The theme colour a GraphicColor paints; None leaves the graphic as it is.
    /// </summary>
    public enum ColorType
    {
        None,
        Normal,
        Accent,
        CTA,
        CTA2
    }
}
