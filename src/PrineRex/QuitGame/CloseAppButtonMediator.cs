/*
 * Quits the application on tap; Application.Quit is ignored while running in the Unity Editor.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.QuitGame
{
    public class CloseAppButtonMediator : TapButtonMediator<CloseAppButton>
    {
        protected override void OnClick()
        {
            Application.Quit();
        }
    }
}
