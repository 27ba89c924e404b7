using System.Collections.Generic;

namespace PrineRex.Utils.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// Clones every element; a null list gives an empty one.
        /// </summary>
        public static List<T> DeepClone<T>(this List<T> list) where T : IDeepCloneable<T>
        {
            List<T> clone = new List<T>();
            if (list != null)
            {
                foreach (T item in list)
                    clone.Add(item.DeepClone());
            }
            return clone;
        }
    }
}
