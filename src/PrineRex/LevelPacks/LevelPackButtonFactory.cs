using System.Collections.Generic;
using PrineRex.Strange;

namespace PrineRex.LevelPacks {

    public class LevelPackButtonFactory : TapFactory<LevelPackButton> {

        [Inject]
        private LevelPacksConfig levelPacksConfig;

        /// <summary>
        /// One button per pack, in pack order. Each is enabled again after its data is set, so its
        /// info mediator refreshes for that pack.
        /// </summary>
        public IEnumerable<LevelPackButton> GetButtons() {
            List<LevelPackButton> buttons = new List<LevelPackButton>(levelPacksConfig.NumPacks);
            for (int i = 0; i < levelPacksConfig.NumPacks; i++) {
                LevelPackButton button = GetInstance();
                button.gameObject.SetActive(false);
                SetData(button.GetComponent<LevelPackInfoView>(), levelPacksConfig.GetPack(i), i);
                button.gameObject.SetActive(true);
                buttons.Add(button);
            }
            return buttons;
        }

        public static void SetData(LevelPackInfoView view, LevelPackData data, int packID) {
            view.SetData(packID, data.title, data.NumLevels, data.TotalStars, data.color);
        }

    }

}
