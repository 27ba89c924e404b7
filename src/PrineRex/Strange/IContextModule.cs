/*
 * Unit of context setup; TapContext calls MapBindings on every module before calling any
 * Initialize.
 */
namespace PrineRex.Strange
{
    public interface IContextModule
    {
        void MapBindings();

        void Initialize();
    }
}
