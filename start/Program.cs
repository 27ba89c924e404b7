// Does Unity's part at start and no more: the boot scene's objects that the code finds at start (the context
// object, kept across scene loads, and the audio source pool), then frames for some simulated seconds.
using PrineRex.Audio;
using PrineRex.Context;
using PrineRex.Utils.Behaviours;
using UnityEngine;

GameObject boot = new GameObject("FrameworkContext");
boot.AddComponent<DontDestroyOnLoad>();
boot.AddComponent<AudioSourceFactory>();
boot.AddComponent<FrameworkContextView>();
Simulation.Advance(10f);
