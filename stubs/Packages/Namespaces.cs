// Stand-in for the DOTween and SgLib packages (not the real packages): the scripts name their
// namespaces in using lines and call nothing in them, so the namespaces stay empty.
namespace DG.Tweening
{
    internal static class NamespaceHolder { }
}

namespace SgLib
{
    internal static class NamespaceHolder { }
}
