// Stand-in for the Kakao SDK's KakaoGameFriends: the messenger friends by id, empty because nobody signs in.
using System.Collections.Generic;

public class KakaoGameFriends
{
    public class KakaotalkFriend
    {
    }

    static KakaoGameFriends instance;

    public static KakaoGameFriends Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new KakaoGameFriends();
            }
            return instance;
        }
    }

    public Dictionary<string, KakaotalkFriend> kakaotalkFriends = new Dictionary<string, KakaotalkFriend>();
}
