/*
 * Holds one story scene row as public fields with no logic; only the bg, img and img_view arrays
 * get values on construction, sized 2, 5 and 5, with null or zero entries.
 */
using UnityEngine;

public class SceneData {
	public int idx;
	public byte stage_no;
	public byte v_scene_no;
	public byte scene_no;
	public byte char_no;
	public byte route;
	public byte work;
	public string left;  //.연결문자열
	public string right;  //.연결문자열
	public byte link;
	public byte sel;  //.연결문자열
	public string page;
	public string mission;
	public string name;
	public string content;
	public int length;
	public byte bg_view;
	public byte answer;
	public string animation;
	public string sound;
	public string bgm;  //.연결문자열
	public string vib;  //.연결문자열
	public byte zoom_in;
	public byte u_char_no;
	public string vc_sound;
	
	public string[] bg = new string[2];  //.연결문자열
	public string[] img = new string[5]; //.연결문자열
	public byte[] img_view = new byte[5]; // 씬 내에서 이미지 노출 여부

	
}
