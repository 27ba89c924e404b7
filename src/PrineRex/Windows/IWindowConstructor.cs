namespace PrineRex.Windows
{
    /// <summary>
    /// Fills a new window with its data; WindowFactory injects it first.
    /// </summary>
    public interface IWindowConstructor<T> where T : Window
    {
        void Construct(T window);
    }
}
