// Does Unity's part at start and no more: the boot scene's context object, then frames.
using PrineRex.Context;
using UnityEngine;

new GameObject("FrameworkContext").AddComponent<FrameworkContextView>();
Simulation.Advance(10f);
