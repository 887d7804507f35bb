// Stand-in for the Csla business-object framework: namespaces that some files of the project
// import without using anything from them. Each holds one internal marker so that it exists.
namespace Csla.Config
{
    internal static class NamespaceMarker { }
}

namespace Csla.Serialization
{
    internal static class NamespaceMarker { }
}

namespace Csla.Serialization.Mobile
{
    internal static class NamespaceMarker { }
}
