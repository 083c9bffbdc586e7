// Stand-in for plug-in namespaces the files import but call nothing from (Spine.Unity).
namespace Spine.Unity { internal static class NamespaceMarker { } }
