/*
 * Base for button mediators. The view's click is subscribed while the mediator is registered and
 * unsubscribed on removal, so a removed mediator no longer reacts.
 */
using PrineRex.Audio;

namespace PrineRex.Strange
{
    /// <summary>
    /// A click plays the click sound, then runs OnClick.
    /// </summary>
    public abstract class TapButtonMediator<T> : TapMediator<T> where T : TapButton
    {
        [Inject]
        private AudioPlayerModel audioPlayerModel;

        [Inject]
        private AudioClipsConfig audioClipsConfig;

        public override void OnRegister()
        {
            view.OnClick += HandleClick;
        }

        public override void OnRemove()
        {
            view.OnClick -= HandleClick;
        }

        protected abstract void OnClick();

        /// <summary>
        /// Virtual so a subclass can change or silence the sound; OnClick still runs after it.
        /// </summary>
        protected virtual void PlayClickSFX()
        {
            audioPlayerModel.PlaySfx(audioClipsConfig.buttonClick);
        }

        private void HandleClick()
        {
            PlayClickSFX();
            OnClick();
        }
    }
}
