// Stand-in for the Firebase app core: reports its dependencies present on this host.
namespace Firebase
{
    public enum DependencyStatus { Available }

    public sealed class FirebaseApp
    {
        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.Available;
        }
    }
}
