/*
 * Plays the tab-change sound on every tab-showing signal except the first one in the process,
 * which the static flag swallows.
 */
using PrineRex.Tab;
using UnityEngine;


namespace PrineRex.Audio
{
    public class PlayTabChangeSfxCommand : PlaySfxCommand
    {
        private static bool init;


        public override void Execute()
        {
            if(init)
            {
            	audioPlayerModel.PlaySfx(audioClipsConfig.tabChange);
            }

            init = true;
        }
    }
}
