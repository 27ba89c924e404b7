/*
 * Base mediator for audio toggles. A tap calls the subclass's Toggle. On register and on every
 * model refresh until remove, the subclass's enabled flag is pushed to the view.
 */
using PrineRex.Audio;
using PrineRex.Strange;

namespace PrineRex.Settings
{
	public abstract class AudioToggleMediator<T> : TapButtonMediator<T> where T : AudioToggle
	{
		[Inject]
		protected AudioSettingsModel audioSettingsModel;

		public override void OnRegister()
		{
			audioSettingsModel.OnRefresh += OnRefresh;

			base.OnRegister();
			OnRefresh();
		}

		public override void OnRemove()
		{
			audioSettingsModel.OnRefresh -= OnRefresh;

			base.OnRemove();
		}

		protected sealed override void OnClick()
		{
			Toggle();
		}

		protected abstract void Toggle();

		protected abstract bool AudioEnabled { get; }

		private void OnRefresh()
		{
			view.SetActive(AudioEnabled);
		}
	}
}
