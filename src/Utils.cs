/*
 * Draws outlined text with IMGUI: the label is drawn four times in the outline colour, shifted
 * outLineFactor left, right, up and down, then once at the original spot in the fill colour.
 */
using UnityEngine;

public class Utils 
{
	static float outLineFactor = 1.0f;

	public static void DrawOutline( Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
	    Color backupColor = style.normal.textColor;
        style.normal.textColor = outColor;
        // Net shift is zero after each pair, e.g. -1, +2, -1, so the last label lands on the given
        // rect.
        position.x -= 1.0f * outLineFactor;
        GUI.Label (position, text, style);
        position.x += 2.0f * outLineFactor;
        GUI.Label( position, text, style);
        position.x -= 1.0f * outLineFactor;
        position.y -= 1.0f * outLineFactor;
        GUI.Label (position, text, style);
        position.y += 2.0f * outLineFactor;
        GUI.Label( position, text, style);
        position.y -= 1.0f * outLineFactor;
        style.normal.textColor = inColor;
        GUI.Label (position, text, style);
        
        // GUIStyle is a reference type, so without this the caller's style would keep inColor.
        style.normal.textColor = backupColor;
	}

}
