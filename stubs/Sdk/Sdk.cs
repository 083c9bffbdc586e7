// Stand-in for the platform SDKs' other namespaces the files import (GMGUI, UMengHelper, DortanorSDK, OSNet, LTUnityComm, HowinUpdate): nothing in them is called.
namespace GMGUI { internal static class NamespaceMarker { } }
namespace UMengHelper { internal static class NamespaceMarker { } }
namespace DortanorSDK { internal static class NamespaceMarker { } }
namespace OSNet { internal static class NamespaceMarker { } }
namespace LTUnityComm { internal static class NamespaceMarker { } }
namespace HowinUpdate { internal static class NamespaceMarker { } }
