using PrineRex.Strange;

namespace PrineRex.InstallSource
{
	/// <summary>
	/// Carries the origin value of a Facebook deep-link click.
	/// </summary>
	public class DeepLinkCallbackSignal : TapSignal<string>{ }
}
