// Stand-in for the Kakao SDK's KakaoFriends: the signed-in user's friend list, empty because nobody signs in.
// The game both imports it (using KakaoFriends;) and reads KakaoFriends.Instance.friends, so here it is a
// namespace whose Instance holds the list; a class of that name could not be imported.
using System.Collections.Generic;

namespace KakaoFriends
{
    public class Friend
    {
        public string userid = string.Empty;
        public string nickname = string.Empty;
        public string profileImageUrl = string.Empty;
        public bool supportedDevice;
    }

    public static class Instance
    {
        public static List<Friend> friends = new List<Friend>();
        public static string appFriendsJSON = string.Empty;

        public static bool hasFriends() { return friends.Count > 0; }
    }
}
