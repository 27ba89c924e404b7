/*
 * Add stores an item's settings, and Initialize copies them into run state. Initialize must follow
 * the adds, because currentPriority starts at zero and an entry with zero priority is never
 * picked. Mute and Unmute last until the next Initialize.
 */
using System.Collections.Generic;

namespace PrineRex.Utils.Math
{
    /// <summary>
    /// Weighted random pick over added items. Each pick lowers the picked item's priority by its
    /// drop and counts it against its maximum, unless it is unlimited; muted items are skipped.
    /// Draws only from UnityEngine.Random, so a seed repeats its picks.
    /// </summary>
    public class ModularRandomizer<T>
    {
        /// <summary>
        /// Fields above the blank line are the settings from Add. Those below are run state, reset
        /// by Initialize and changed by picks and muting.
        /// </summary>
        private class Entry
        {
            public T item;
            public int maxCount;
            public float priority;
            public float probabilityDrop;
            public bool unlimited;
            public bool mutedAtStart;

            public int count;
            public float currentPriority;
            public bool muted;
        }

        private readonly List<Entry> entries = new List<Entry>();

        public void Add(T item, int maxCount, float priority, float probabilityDrop = 0f, bool unlimited = false, bool muted = false)
        {
            entries.Add(new Entry { item = item, maxCount = maxCount, priority = priority, probabilityDrop = probabilityDrop, unlimited = unlimited, mutedAtStart = muted });
        }

        public void Initialize()
        {
            foreach (Entry entry in entries)
            {
                entry.count = 0;
                entry.currentPriority = entry.priority;
                entry.muted = entry.mutedAtStart;
            }
        }

        public bool CanBeRandomized(T item)
        {
            Entry entry = Find(item);
            return entry != null && CanBeRandomized(entry);
        }

        public bool CanRandomize()
        {
            return entries.Exists(CanBeRandomized);
        }

        /// <summary>
        /// Sums the priorities of pickable entries, rolls within that range, and walks the entries
        /// subtracting each priority until the roll goes negative. For example, priorities 3 and 1
        /// give a total of 4, and a roll of 3.5 leaves 0.5 and then -0.5, picking the second entry.
        /// </summary>
        public T GetRandom()
        {
            float total = 0f;
            foreach (Entry entry in entries)
            {
                if (CanBeRandomized(entry))
                    total += entry.currentPriority;
            }

            // When nothing is pickable this returns default(T), which is null for a reference type
            // and may equal a real item for a value type.
            if (total <= 0f)
                return default(T);

            float roll = UnityEngine.Random.Range(0f, total);
            Entry picked = null;
            foreach (Entry entry in entries)
            {
                if (!CanBeRandomized(entry))
                    continue;
                // Assigned before the test, so a roll of exactly the total, which
                // UnityEngine.Random.Range can return for floats, lands on the last pickable
                // entry.
                picked = entry;
                roll -= entry.currentPriority;
                if (roll < 0f)
                    break;
            }

            picked.count++;
            picked.currentPriority -= picked.probabilityDrop;
            return picked.item;
        }

        public void Mute(T item)
        {
            Entry entry = Find(item);
            if (entry != null)
                entry.muted = true;
        }

        public void Unmute(T item)
        {
            Entry entry = Find(item);
            if (entry != null)
                entry.muted = false;
        }

        private Entry Find(T item)
        {
            // Only the first match is returned, so for an item added twice Mute, Unmute and
            // CanBeRandomized reach just its first entry.
            return entries.Find(e => EqualityComparer<T>.Default.Equals(e.item, item));
        }

        private static bool CanBeRandomized(Entry entry)
        {
            return !entry.muted && entry.currentPriority > 0f && (entry.unlimited || entry.count < entry.maxCount);
        }
    }
}
