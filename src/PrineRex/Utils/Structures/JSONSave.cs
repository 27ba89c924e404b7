using PrineRex.PlayerPrefs;
using UnityEngine;

namespace PrineRex.Utils.Structures
{
    /// <summary>
    /// A save kept as JSON in one player pref; fields missing from the stored JSON keep their
    /// defaults.
    /// </summary>
    public abstract class JSONSave<T> where T : new()
    {
        protected readonly T save;

        private readonly StringPP saveString;

        protected JSONSave(string key)
        {
            saveString = new StringPP(key, string.Empty);
            save = new T();
            JsonUtility.FromJsonOverwrite(saveString.Value, save);
        }

        protected void Save()
        {
            saveString.Value = JsonUtility.ToJson(save);
        }
    }
}
