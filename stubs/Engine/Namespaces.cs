// Stand-in for namespaces the scripts import but take nothing from: UnitySDK (a mobile-services SDK) and
// UnityEngine.UI (the engine's UI module). A namespace exists only with a type in it, hence one placeholder each.

namespace UnitySDK
{
	/// <summary>Placeholder: only makes the namespace exist.</summary>
	internal static class NamespacePlaceholder { }
}

namespace UnityEngine.UI
{
	/// <summary>Placeholder: only makes the namespace exist.</summary>
	internal static class NamespacePlaceholder { }
}
