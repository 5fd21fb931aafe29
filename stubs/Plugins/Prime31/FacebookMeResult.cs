// Stand-in for Prime31's FacebookMeResult: the signed-in user's profile from a "me" request.
public class FacebookMeResult
{
    public string id;
    public string name;
    public string username;
    public string email;
    public string link;
}
