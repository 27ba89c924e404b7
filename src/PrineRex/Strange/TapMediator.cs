/*
 * Mediator base that exposes its view as a typed, injected field.
 */
using strange.extensions.mediation.impl;

namespace PrineRex.Strange
{
    public class TapMediator<T> : Mediator where T : View
    {
        [Inject]
        protected T view;
    }
}
