/*
 * Draws a pack's number badge: a RomanInt value, a lock icon, a star icon and a stroke that serves
 * as the current-pack highlight. Star-pack mode swaps both the number and the lock for the star
 * and tints the background and stroke. While that mode is on, SetUnlocked keeps the number and
 * lock hidden. The RomanInt value also stores the pack number that GetNumber reads back.
 */
using UnityEngine;
using UnityEngine.UI;
using PrineRex.Utils.UI;

namespace PrineRex.LevelPacks {

    public class LevelPackNumber : MonoBehaviour {

        [SerializeField]
        private Image background;

        [SerializeField]
        private GameObject starGO;

        [SerializeField]
        private GameObject lockGO;

        [SerializeField]
        private RomanInt romanInt;

        [SerializeField]
        private Image stroke;

        private bool isStarPackMode;

        public void SetUnlocked(bool unlocked) {
            romanInt.gameObject.SetActive(unlocked && !isStarPackMode);
            if (lockGO != null) {
                lockGO.SetActive(!unlocked && !isStarPackMode);
            }
        }

        public void SetNumber(int number) {
            romanInt.Value = number;
        }

        public int GetNumber() {
            return romanInt.Value;
        }

        public void SetStarPackMode(bool starPackMode, Color starColor) {
            isStarPackMode = starPackMode;

            romanInt.gameObject.SetActive(!starPackMode);
            if (lockGO != null) {
                lockGO.SetActive(!starPackMode);
            }

            starGO.SetActive(starPackMode);

            background.color = starPackMode ? starColor : Color.white;
            if(stroke != null) {
                stroke.color = starPackMode ? starColor : Color.white;
            }
        }

        /// <summary>
        /// The stroke's active state is the highlight, so a badge without a stroke cannot show one.
        /// </summary>
        public void SetActive(bool active) {
            if(stroke != null) {
                stroke.gameObject.SetActive(active);
            }
        }

    }

}
