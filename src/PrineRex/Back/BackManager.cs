/*
 * Keeps every enabled BackHandler in a static list. A coroutine, started at the first
 * registration, runs each frame and checks whether Escape was released. Escape is the Android back
 * button in Unity. Handlers are sorted only at that moment, so the choice uses current canvas
 * depths, and only the first one acts.
 */
using System.Collections;
using System.Collections.Generic;
using PrineRex.Utils.Behaviours;
using UnityEngine;


namespace PrineRex.Back
{
    public static class BackManager
    {
        private static readonly List<BackHandler> handlers = new List<BackHandler>();
        private static Coroutine coroutine;


        public static void RegisterHandler(BackHandler handler)
        {
            // Prevents a duplicate entry if OnEnable runs again for the same handler.
            if (!handlers.Contains(handler))
            {
                handlers.Add(handler);
            }

            TryStartUpdate();
        }


        public static void RemoveHandler(BackHandler handler)
        {
            handlers.Remove(handler);
        }


        private static void Refresh()
        {
            handlers.Sort(BackHandler.Compare);
        }


        private static void TryStartUpdate()
        {
            // The null check means only one polling coroutine exists for the whole process.
            if (coroutine == null)
            {
                coroutine = CoroutineManager.StartCoroutine(Update());
            }
        }


        private static IEnumerator Update()
        {
            while (true)
            {
            	CheckInput();
                yield return null;
            }
        }


        private static void CheckInput()
        {
            if(Input.GetKeyUp(KeyCode.Escape) && handlers.Count > 0)
            {
                Refresh();
                handlers[0].Back();
            }
        }
    }
}
