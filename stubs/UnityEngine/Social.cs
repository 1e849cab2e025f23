// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms. Nobody is signed in: the local user's id is empty.
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile { }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser { public string id => ""; }
        static readonly LocalUser user = new LocalUser();
        public static ILocalUser localUser => user;
    }
}
