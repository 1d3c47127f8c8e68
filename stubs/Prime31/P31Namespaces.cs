// Stand-in for the Prime31 namespaces P31.RestKit and P31.UnityKeychain: ButtonPresses imports them and
// uses no type from them. A namespace with no type does not reach another assembly, so each holds one
// internal marker type that nothing uses.
namespace P31.RestKit
{
	internal static class NamespaceMarker
	{
	}
}

namespace P31.UnityKeychain
{
	internal static class NamespaceMarker
	{
	}
}
