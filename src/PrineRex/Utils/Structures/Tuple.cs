/*
 * Reference-type pair with public mutable fields whose equality and hash come from its parts.
 * Changing a field of a tuple used as a dictionary key therefore changes its hash.
 */
namespace PrineRex.Utils.Structures
{
    /// <summary>
    /// A pair compared by value: two tuples with equal parts are ==.
    /// </summary>
    [System.Serializable]
    public class Tuple<T1, T2>
    {
        public T1 first;
        public T2 second;

        public Tuple(T1 first, T2 second)
        {
            this.first = first;
            this.second = second;
        }

        public static bool operator ==(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            // Static object.Equals on each part: two nulls are equal, and otherwise the first
            // part's own Equals decides.
            return Equals(a.first, b.first) && Equals(a.second, b.second);
        }

        public static bool operator !=(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // The as cast gives null for any other type, and == then counts that as unequal to
            // this non-null tuple.
            return this == obj as Tuple<T1, T2>;
        }

        public override int GetHashCode()
        {
            return (first == null ? 0 : first.GetHashCode()) * 397 ^ (second == null ? 0 : second.GetHashCode());
        }

        public override string ToString()
        {
            return "(" + first + ", " + second + ")";
        }
    }
}
