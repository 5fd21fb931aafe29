// Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): the local user is never
// signed in, and a sign-in answers "not signed in" at once.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser user = new LocalUser();
        public static ILocalUser localUser { get { return user; } }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
    }

    class LocalUser : ILocalUser
    {
        public string userName { get { return string.Empty; } }
        public string id { get { return string.Empty; } }
        public bool isFriend { get { return false; } }
        public UserState state { get { return UserState.Offline; } }
        public Texture2D image { get { return null; } }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }
        public bool authenticated { get { return false; } }
        public void Authenticate(Action<bool> callback) { callback(false); }
    }
}
