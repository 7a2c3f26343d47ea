// The scripts name these packages' namespaces in using lines and call nothing in them.
namespace DG.Tweening
{
    internal static class NamespaceHolder { }
}

namespace SgLib
{
    internal static class NamespaceHolder { }
}
