// Stand-in for the Unity Localization package's other namespaces (Unity Technologies) that the
// scripts import but take nothing from. A namespace with no type does not reach another assembly,
// so each holds one internal marker type.
namespace UnityEngine.Localization.Components { internal static class NamespaceMarker { } }
namespace UnityEngine.Localization.Settings { internal static class NamespaceMarker { } }
namespace UnityEngine.Localization.Tables { internal static class NamespaceMarker { } }
namespace UnityEngine.Localization.SmartFormat.PersistentVariables { internal static class NamespaceMarker { } }
