/*
 * Asset holding the clip and volume for each named game sound, plus an ordered array of
 * result-star clips read by index. ConfigModule binds each loaded config by its type, so this
 * asset is injected wherever sounds are played.
 */
using PrineRex.Config;
using UnityEngine;


namespace PrineRex.Audio
{
    [CreateAssetMenu(fileName = "AudioClipsConfig", menuName = "PrineRex/AudioClipsConfig")]
    public class AudioClipsConfig : AbstractConfig
    {
        public AudioClipData buttonClick;
        public AudioClipData tabChange;
        public AudioClipData currencyGainBig;
        public AudioClipData currencyGainSmall;
        public AudioClipData currencySpent;
        public AudioClipData inAppPurchase;
        public AudioClipData winScreen;
        public AudioClipData spinTick;
        public AudioClipData levelPackComplete1;
        public AudioClipData levelPackComplete2;
        public AudioClipData levelPackComplete3;
        [SerializeField] private AudioClipData[] resultStars;


        public AudioClipData GetResultStarClip(int index)
        {
            // An out-of-range index returns null instead of throwing: with three entries, index 3
            // or -1 yields null, so callers must check before playing.
            if(index < 0 || index >= resultStars.Length)
            {
                return null;
            }

            return resultStars[index];
        }
    }
}
