// Stand-ins for UnityEngine.Rendering and UnityEngine.SocialPlatforms: the game's scripts only
// import them, so each holds one placeholder type to exist.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }
}
