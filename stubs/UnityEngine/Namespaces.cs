// Stand-in of the Unity engine: the sub-namespaces the scripts name in using directives (UnityEngine.SocialPlatforms, UnityEngine.Internal).
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}

namespace UnityEngine.Internal
{
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public sealed class ExcludeFromDocsAttribute : System.Attribute { }
}
