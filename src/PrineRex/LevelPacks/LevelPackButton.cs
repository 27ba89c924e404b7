using System.Collections.Generic;
using System.Linq;
using PrineRex.Strange;
using PrineRex.Utils.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks {

    [RequireComponent(typeof(LevelPackInfoView))]
    public class LevelPackButton : TapButton {

        /// <summary>
        /// Static registry shared by every pack button so other screens can find a button by pack
        /// ID. Buttons are added on Awake and removed when destroyed.
        /// </summary>
        private static readonly List<LevelPackButton> buttons = new List<LevelPackButton>();

        public int PackID {
            get {
                return GetComponent<LevelPackInfoView>().PackID;
            }
        }
        
        protected override void Awake() {
            AddButton(this);
            base.Awake();
        }

        protected override void OnDestroy() {
            buttons.Remove(this);
            base.OnDestroy();
        }

        private static void AddButton(LevelPackButton button) {
            buttons.Add(button);
        }

        /// <summary>
        /// Returns the first registered button with that pack ID, or null if none matches.
        /// </summary>
        public static LevelPackButton FindButton(int packID) {
            return buttons.FirstOrDefault(b => b.PackID == packID);
        }

    }

}
