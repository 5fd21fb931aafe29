// Stand-in for the Naver in-app purchase SDK's NIAPResult: the text a successful call answers with.
public class NIAPResult
{
    string result;

    public NIAPResult(string result)
    {
        this.result = result;
    }

    public string getResult() { return result; }
}
