/*
 * Window used by the async loader, fading in and out through its CanvasGroup.
 */
using PrineRex.Windows;


namespace PrineRex.AsyncLoader
{
    public class AsyncLoaderWindow : Window
    {
        protected override IWindowAnimation GetAnimation()
        {
            return new FadeWindowAnimation(CanvasGroup);
        }
    }
}
