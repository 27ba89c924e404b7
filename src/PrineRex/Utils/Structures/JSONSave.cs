using PrineRex.SaveCompatibility;

namespace PrineRex.Utils.Structures
{
    /// <summary>
    /// A save kept as JSON in one player pref; fields missing from the stored JSON keep their
    /// defaults.
    /// </summary>
    public abstract class JSONSave<T> : CompatibilityJSONSave<T> where T : new()
    {
        protected JSONSave(string key) : base(key)
        {
        }

        protected void Save()
        {
            Flush();
        }
    }
}
