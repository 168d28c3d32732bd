// Stand-in for namespaces of Grasshopper and RhinoCommon that the plug-in names in a using and takes nothing from.
namespace Grasshopper.Kernel.Types { internal static class NamespaceMarker { } }
namespace Grasshopper.Kernel.Expressions { internal static class NamespaceMarker { } }
namespace GH_IO.Serialization { internal static class NamespaceMarker { } }
namespace Rhino.Geometry.Collections { internal static class NamespaceMarker { } }
