/*
 * Editor-created asset holding the palette colors that the UI color components and notifications
 * read. Each color defaults to white.
 */
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.UI
{
    [CreateAssetMenu(fileName = "UIColorConfig", menuName = "PrineRex/UIColorConfig")]
    public class UIColorConfig : AbstractConfig
    {
        public Color normalColor = Color.white;
        public Color accentColor = Color.white;
        public Color cta1Color = Color.white;
        public Color cta2Color = Color.white;
        public Color currency = Color.white;
    }
}
