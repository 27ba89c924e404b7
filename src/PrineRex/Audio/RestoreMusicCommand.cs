/*
 * Reapplies the music setting recorded at the last ad mute when an ad completes.
 */
using PrineRex.Ads;
using UnityEngine;


namespace PrineRex.Audio
{
    public class RestoreMusicCommand : OnAdAudioCommand
    {
        public override void Execute()
        {
            RestoreMusic();
        }
    }
}
