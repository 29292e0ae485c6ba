// Stand-in for UnityEngine.SocialPlatforms.ISocialPlatform, ILocalUser and IUserProfile (Unity Social API): the types the game names.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }

    public interface IUserProfile
    {
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
    }
}
