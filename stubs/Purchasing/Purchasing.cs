// Stand-in for Unity IAP (billing); its members come with the game's purchase class, for now only the namespace exists.
namespace UnityEngine.Purchasing
{
    internal static class NamespaceMarker { }
}
