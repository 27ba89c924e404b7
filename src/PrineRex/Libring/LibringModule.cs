/*
 * Context module that adds nothing beyond what ContextModule provides.
 */
using PrineRex.Strange;

namespace PrineRex.Libring
{
    public class LibringModule : ContextModule
    {
    }
}
