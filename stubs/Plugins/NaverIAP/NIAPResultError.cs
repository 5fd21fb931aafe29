// Stand-in for the Naver in-app purchase SDK's NIAPResultError: the code and message a failed call answers with.
public class NIAPResultError
{
    string code;
    string message;

    public NIAPResultError(string code, string message)
    {
        this.code = code;
        this.message = message;
    }

    public string getCode() { return code; }
    public string getMessage() { return message; }
}
