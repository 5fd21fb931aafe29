/*
 * Plays mini-game sound effects and voice clips through the shared csGameManager's SoundManager,
 * building each path under "Sound/". Both entry points do nothing while this component is
 * disabled.
 */
using UnityEngine;

public class csMiniGameButtonSound : MonoBehaviour 
{
	public enum SEType
	{
		TeaTime_Ok,
		TeaTime_Wrong,
		TeaTime_Fever,
		TeaTime_Good,
		TeaTime_Great,
		TeaTime_Perfect
	}
	
	private csGameManager			_gm						= null;
	private string					_fileName				= "";
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		// Play and PlayCombo use _gm, so they depend on Start having run first.
		_gm	= SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
	}
	
	public void Play( SEType _type )
	{
		if( this.enabled == true )
		{
			_fileName	= "Sound/";
			
			// Enum values with no case here play nothing.
			switch( _type )
			{
			case SEType.TeaTime_Ok:
				_fileName	+= "se20";
				_gm.SoundManager.play( _fileName );
				break;
			case SEType.TeaTime_Wrong:
				_fileName	+= "mg04";
				// The wrong-answer sound is loaded as an AudioClip and played as a voice. If the
				// clip is missing, it is skipped without any sound.
				AudioClip _voice	= Resources.Load( _fileName, typeof( AudioClip ) ) as AudioClip;
				if( _voice != null )
				{
					_gm.SoundManager.PlayVoice( _voice );
				}
				break;
			case SEType.TeaTime_Fever:
				_fileName	+= "se21";
				_gm.SoundManager.play( _fileName );
				break;
			}
		}
	}
	
	public void PlayCombo( int combo )
	{
		SEType _type	= 0;
		
		if( combo <= 30 )
		{
			// Maps the combo count to an enum value by tens. Combo 25 gives 25 / 10 + 2 = 4, which
			// is TeaTime_Great, and 0 to 9 give 2, TeaTime_Fever. Counts above 30 go straight to
			// TeaTime_Perfect.
			_type	= (SEType)( combo / 10 + 2 );
		}
		else
		{
			_type	= SEType.TeaTime_Perfect;
		}
		
		if( this.enabled == true )
		{
			_fileName	= "Sound/";
			
			switch( _type )
			{
			case SEType.TeaTime_Good:
				_fileName	+= "mg01";
				break;
			case SEType.TeaTime_Great:
				_fileName	+= "mg02";
				break;
			case SEType.TeaTime_Perfect:
				_fileName	+= "mg03";
				break;
			}
			
			AudioClip _voice	= Resources.Load( _fileName, typeof( AudioClip ) ) as AudioClip;
			if( _voice != null )
			{
				_gm.SoundManager.PlayVoice( _voice );
			}
		}
	}
}
