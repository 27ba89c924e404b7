/*
 * Base for sfx commands; it injects the player model and the clip config they play from.
 */
using PrineRex.Strange;
using UnityEngine;


namespace PrineRex.Audio
{
    public class PlaySfxCommand : TapCommand
    {
        [Inject] protected AudioPlayerModel audioPlayerModel;
        [Inject] protected AudioClipsConfig audioClipsConfig;
    }
}
