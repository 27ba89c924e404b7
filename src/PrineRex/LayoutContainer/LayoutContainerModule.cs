/*
 * Pairs LayoutContainerView with LayoutContainerMediator in the mediation binder.
 */
using PrineRex.Strange;

namespace PrineRex.LayoutContainer
{
	public class LayoutContainerModule : ContextModule
	{
		public override void MapBindings()
		{
			mediationBinder.BindView<LayoutContainerView>().ToMediator<LayoutContainerMediator>();
		}
	}
}
