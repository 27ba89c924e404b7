using UnityEngine;

namespace PrineRex.Utils.Tools
{
    /// <summary>
    /// Marks a serialized field that is used only while the named bool field is set.
    /// </summary>
    public class ConditionalAttribute : PropertyAttribute
    {
        public readonly string field;

        public ConditionalAttribute(string field)
        {
            this.field = field;
        }
    }
}
