/// <summary>
/// Carries one story line's state in public fields; text is the only member that changes what it is
/// given.
/// </summary>
public class StoryManager
{
	public int idx;
    public byte char_no;
    public byte stage;
    public byte v_scene;
    public byte scene;
    public byte route;
    public byte work;
    public string Page;
    public int RowIndex;

    public string drawImage = string.Empty;
    public string drawImageL = string.Empty;
    public string drawImageR = string.Empty;
    public string drawBG = string.Empty;

    public string[] bg;
    public string[] img;

    public byte zoom_in;
    public string name;

    private string _text;
    public byte u_char_no;

    public string animation = string.Empty;

    public string vc_sound;


    public string text
    {
        get
        {
            return _text;
        }
        set
        {
            // Each "@n" marker becomes a newline when stored, so the getter returns the converted
            // text; setting null throws, since Replace is called on the value.
            _text = value.Replace("@n", "\n");
        }
    }
}
