/*
 * Command run when a window is shown or hidden, with a Window injected.
 */
using PrineRex.Windows;
using UnityEngine;


namespace PrineRex.Audio
{
    public class PlayWindowSfxCommand : PlaySfxCommand
    {
        [Inject] private Window window;


        public override void Execute()
        {

        }
    }
}
