/*
 * Startup hook that TapContext creates, injects and runs once in Launch.
 */
namespace PrineRex.Strange
{
    public interface IContextInitializer
    {
        void InitializeContext();
    }
}
