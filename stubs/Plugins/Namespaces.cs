// Stand-in for plug-in namespaces that src/ only imports (SimpleJSON, Stores, and Unity's SocialPlatforms,
// Serialization, Purchasing.Security and Purchasing.Extension): each needs one type to exist.
namespace SimpleJSON
{
	internal static class NamespaceMarker
	{
	}
}

namespace Stores
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Serialization
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Purchasing.Security
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Purchasing.Extension
{
	internal static class NamespaceMarker
	{
	}
}
