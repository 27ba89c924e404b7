/*
 * Contract for a DeepClone method that returns T.
 */
namespace PrineRex.Utils.Extensions
{
    public interface IDeepCloneable<T>
    {
        T DeepClone();
    }
}
