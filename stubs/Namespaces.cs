// Stand-ins for SDK namespaces that src/ only names in using lines; a namespace exists in a referenced assembly only if it holds a type, hence one internal placeholder in each.
namespace GameAnalyticsSDK { internal static class NamespaceMarker { } }
namespace MoreMountains.NiceVibrations { internal static class NamespaceMarker { } }
namespace PathologicalGames { internal static class NamespaceMarker { } }
namespace Stores { internal static class NamespaceMarker { } }
namespace UnityEngine.Advertisements { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespaceMarker { } }
namespace UnityEngine.UI.Extensions { internal static class NamespaceMarker { } }
namespace Facebook { internal static class NamespaceMarker { } }
