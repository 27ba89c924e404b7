/*
 * Carries the chosen install source string once it is decided.
 */
using PrineRex.Strange;

namespace PrineRex.InstallSource
{
	public class InstallSourceSetSignal : TapSignal<string>{ }
}
