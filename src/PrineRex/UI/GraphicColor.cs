/*
 * Colors the Graphic on its own object from the shared UIColorConfig, choosing the color by
 * colorType.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.UI
{
    public class GraphicColor : UIColor
    {
        public ColorType colorType;

        public override void Apply()
        {
            // Normal, Accent, CTA and CTA2 map to normalColor, accentColor, cta1Color and
            // cta2Color. Any other value leaves the Graphic's color unchanged.
            switch (colorType)
            {
                case ColorType.Normal:
                    Apply(Colors.normalColor);
                    break;

                case ColorType.Accent:
                    Apply(Colors.accentColor);
                    break;

                case ColorType.CTA:
                    Apply(Colors.cta1Color);
                    break;

                case ColorType.CTA2:
                    Apply(Colors.cta2Color);
                    break;
            }
        }

        private void Apply(Color color)
        {
            GetComponent<Graphic>().color = color;
        }
    }
}
