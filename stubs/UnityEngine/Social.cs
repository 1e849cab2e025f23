// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms. Nobody is signed in: the local user's id is empty.
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser { public string id => ""; public bool authenticated => false; }
        static readonly LocalUser user = new LocalUser();
        public static ILocalUser localUser => user;
    }
}
