// Stand-in for the namespaces of the outside Crownwood.DotNetMagic library that this program's
// files import; a namespace exists for the compiler only once it holds a type.
namespace Crownwood.DotNetMagic.Docking
{
    internal static class NamespaceMarker { }
}
