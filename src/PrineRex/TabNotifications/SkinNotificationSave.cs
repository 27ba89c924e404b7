/*
 * Serializable list of skin IDs that have been notified. Adding an ID that is already present
 * changes nothing, and lookups scan the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.TabNotifications
{
    [Serializable]
    public class SkinNotificationSave
    {
        [SerializeField] private List<string> notifiedSkins = new List<string>();

        public bool WasSkinNotified(string skinID)
        {
            return notifiedSkins.Contains(skinID);
        }

        public void SetSkinNotified(string skinID)
        {
            if (WasSkinNotified(skinID)) return;
            notifiedSkins.Add(skinID);
        }
    }
}
