/// <summary>
/// One question of the quiz mini game: its type, text, four answers, the correct one and the
/// points it is worth, all as the server sends them.
/// </summary>
public class QuizInfo
{
	private string _q_type = string.Empty;
	private string _question = string.Empty;
	private string _correct_answer = string.Empty;
	private string _answer1 = string.Empty;
	private string _answer2 = string.Empty;
	private string _answer3 = string.Empty;
	private string _answer4 = string.Empty;
	private string _point = string.Empty;

	/// <summary>
	/// Question type, "1" to "6".
	/// </summary>
	public string QType
	{
		get{ return _q_type; }
		set{ _q_type = value; }
	}

	public string Question
	{
		get{ return _question; }
		set{ _question = value; }
	}

	/// <summary>
	/// Compared with the parameter of the answer button that was tapped.
	/// </summary>
	public string CorrectAnswer
	{
		get{ return _correct_answer; }
		set{ _correct_answer = value; }
	}

	public string Answer1
	{
		get{ return _answer1; }
		set{ _answer1 = value; }
	}

	public string Answer2
	{
		get{ return _answer2; }
		set{ _answer2 = value; }
	}

	public string Answer3
	{
		get{ return _answer3; }
		set{ _answer3 = value; }
	}

	public string Answer4
	{
		get{ return _answer4; }
		set{ _answer4 = value; }
	}

	public string Point
	{
		get{ return _point; }
		set{ _point = value; }
	}
}
