/*
 * Context module for the UI namespace with no bindings of its own.
 */
using PrineRex.Strange;

namespace PrineRex.UI
{
    public class UIModule : ContextModule
    {
    }
}
