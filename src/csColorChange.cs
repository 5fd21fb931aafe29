/*
 * Replaces every pixel that exactly equals one colour with another in a readable texture, then
 * uploads the change with Apply.
 */
using UnityEngine;

public class csColorChange {
	
    public static void ChangeColor(Texture2D f,Color cfrom,Color cto)
    {
        Color[] colors = f.GetPixels();
        for(int i=0;i<colors.Length;i++)
        {
            if(colors[i] == cfrom)
            {
                colors[i] = cto;
            }
        }
        f.SetPixels(colors);
        f.Apply();
	
    }
}
