/*
 * Drives one tab button's look. SetActive and SetGameplayMode record state and call Refresh, which
 * plays a fresh DOTween sequence for either the active or the inactive look. SetColors supplies
 * the colors. Gameplay mode swaps the raised, tinted active look for a flat white icon with no
 * title. Each change kills the previous sequence first, so only the latest target state animates.
 */
using DG.Tweening;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Tab
{
    public class TabToggle : TapButton
    {
        public TabType tabType;

        [SerializeField] private Image icon;
        [SerializeField] private TabActiveBg activeBg;
        [SerializeField] private Text title;

        private bool isActive;
        private bool isGameplay;

        private Color normalColor;
        private Color activeColor;

        private Sequence sequence;

        protected override void Awake()
        {
            base.Awake();

            // Background and title start at zero scale so no part of the active look shows before
            // the first Refresh.
            activeBg.transform.localScale = Vector3.zero;
            title.transform.localScale = Vector3.zero;
        }

        public void SetColors(Color normalColor, Color activeColor)
        {
            this.normalColor = normalColor;
            this.activeColor = activeColor;

            // The title is only seen in the active look, so it takes the active color here and is
            // not recolored later.
            title.color = activeColor;

            Refresh();
        }

        public void SetGameplayMode(bool isGameplay)
        {
            // Stopping pending coroutines makes the latest call win, so a switch into gameplay
            // that is still waiting out its frame is dropped.
            StopAllCoroutines();
            StartCoroutine(SetGameplayModeCor(isGameplay));
        }

        private System.Collections.IEnumerator SetGameplayModeCor(bool isGameplay)
        {
            // Leaving gameplay runs straight through inside StartCoroutine, while entering it
            // waits until a later frame.
            if (isGameplay)
            {
                yield return new WaitForSeconds(0f); //Just for alignment on tabs to prevent Gameplay tab to be too high when activated
            }

            if (this.isGameplay != isGameplay)
            {
                this.isGameplay = isGameplay;
                activeBg.SetGameplayMode(isGameplay);
                Refresh();
            }
        }

        public void SetActive(bool active)
        {
            if (isActive == active) return;
            isActive = active;
            Refresh();
        }

        private void Refresh()
        {
            if (isActive)
            {
                AnimateActive();
            }
            else
            {
                AnimateInactive();
            }
        }

        private void AnimateActive()
        {
            ResetSequence();

            activeBg.Show();

            // These joined tweens run together for 0.2s. Outside gameplay, the title grows to 1
            // and the icon rises to y=80 in activeColor. In gameplay, the title stays at 0 and the
            // icon sits at y=0 in white.
            sequence.Join(title.transform.DOScale(isGameplay ? 0 : 1, 0.2f).SetEase(Ease.OutBack));
            sequence.Join(icon.transform.DOLocalMoveY(isGameplay ? 0 : 80, 0.2f).SetEase(Ease.OutBack));
            sequence.Join(icon.DOColor(isGameplay ? Color.white : activeColor, 0.2f));
        }

        private void AnimateInactive()
        {
            ResetSequence();

            activeBg.Hide();

            sequence.Join(title.transform.DOScale(0f, 0.2f));
            sequence.Join(icon.transform.DOLocalMoveY(0f, 0.2f));
            // Inactive icons are white at 0.7 alpha in gameplay mode and normalColor otherwise.
            sequence.Join(icon.DOColor(isGameplay ? new Color(1, 1, 1, 0.7f) : normalColor, 0.2f));
        }

        private void ResetSequence()
        {
            if (sequence != null)
            {
                // Killing the old sequence stops its tweens so they do not fight the new ones on
                // the same transforms.
                sequence.Kill();
                sequence = null;
            }

            sequence = DOTween.Sequence();
        }
    }
}
