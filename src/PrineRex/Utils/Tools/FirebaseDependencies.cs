/*
 * Returns true only when Firebase reports all its dependencies available on this device.
 */
using Firebase;

namespace PrineRex.Utils.Tools
{
    public static class FirebaseDependencies
    {
        public static bool Check()
        {
            return FirebaseApp.CheckDependencies() == DependencyStatus.Available;
        }
    }
}
