// Stand-in for namespaces of Unity and its packages (Unity Technologies; Coffee.UIEffects by mob-sakai)
// that the scripts import but take nothing from. A namespace with no type does not reach another
// assembly, so each holds one internal marker type.
namespace UnityEngine.U2D { internal static class NamespaceMarker { } }
namespace UnityEngine.TextCore { internal static class NamespaceMarker { } }
namespace UnityEngine.WSA { internal static class NamespaceMarker { } }
namespace Coffee.UIEffects { internal static class NamespaceMarker { } }
namespace Unity.Mathematics { internal static class NamespaceMarker { } }
