// Stand-in for MiniJSON and AssetBundles: namespaces that the scripts only name in using lines. A namespace
// with no type in it is not kept in the assembly, so each holds one internal marker class.
namespace MiniJSON { static class NamespaceMarker { } }
namespace AssetBundles { static class NamespaceMarker { } }
