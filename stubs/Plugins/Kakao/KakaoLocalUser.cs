// Stand-in for the Kakao SDK's KakaoLocalUser: the signed-in user's profile, empty because nobody signs in.
public class KakaoLocalUser
{
    static KakaoLocalUser instance;

    public static KakaoLocalUser Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new KakaoLocalUser();
            }
            return instance;
        }
    }

    public string userId = string.Empty;
    public string nickName = string.Empty;
    public string profileImageUrl = string.Empty;
    public bool messageBlocked;
}
