/*
 * Mutes music when the ad being shown has an interstitial or rewarded placement; other placements
 * leave music as it is.
 */
using PrineRex.Ads;
using UnityEngine;


namespace PrineRex.Audio
{
    public class MuteMusicCommand : OnAdAudioCommand
    {
        [Inject] private AdShowData adShowData;


        public override void Execute()
        {
            if(adShowData.placement.IsInterstitial() || adShowData.placement.IsRewarded())
            {
            	MuteMusic();
            }
        }
    }
}
