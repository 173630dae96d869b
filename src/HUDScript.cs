/*
 * Draws on-screen markers for tagged objects near the player. For each of the enemy, friendly and
 * neutral tags, it finds every object closer than TagMinimumDistance and highlights it. A target
 * in front of the camera gets a label clamped to the screen edges, plus an arrow when it is
 * clamped sideways. A target behind the camera only sets the left or right arrow. All targets
 * share the same three textures, so the last one processed decides their final state.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HUDScript : MonoBehaviour
{
	public GUITexture leftArrowTexture;

	public GUITexture rightArrowTexture;

	public string playerTag;

	public string enemyTag;

	public Color enemyColor;

	public string friendlyTag;

	public Color friendlyColor;

	public string neutralTag;

	public Color neutralColor;

	public GUITexture neutralTexture;

	public Transform centerObject;

	public float TagMinimumDistance;

	private Camera cam;

	private float mapWidth;

	private float mapHeight;

	private Vector2 mapCenter;

	public HUDScript()
	{
		this.playerTag = "Player";
		this.enemyTag = "Enemy";
		this.enemyColor = Color.red;
		this.friendlyTag = "Friendly";
		this.friendlyColor = Color.blue;
		this.neutralTag = "Neutral";
		this.neutralColor = Color.yellow;
		this.TagMinimumDistance = 20f;
	}

	public virtual void Start()
	{
		// If no object carries playerTag, FindWithTag returns null and this line throws.
		this.centerObject = GameObject.FindWithTag(this.playerTag).transform;
	}

	public virtual void OnGUI()
	{
		// Each pass starts with the markers off, so they show only for targets still in range.
		leftArrowTexture.enabled = rightArrowTexture.enabled = neutralTexture.enabled = false;
		if (this.centerObject != null)
		{
			DrawHighlightForTag(this.enemyTag);
			DrawHighlightForTag(this.friendlyTag);
			DrawHighlightForTag(this.neutralTag);
		}
	}

	public virtual void DrawHighlightForTag(string Tag)
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(Tag))
		{
			float distance = Vector3.Distance(this.centerObject.transform.position, go.transform.position);
			// Skips objects with the same name as the player, and any at or beyond the distance
			// limit. With the default of 20, an object exactly 20 units away is not shown.
			if (!(go.name == this.centerObject.gameObject.name) && !(distance >= this.TagMinimumDistance))
			{
				highlightTarget(go, Tag);
			}
		}
	}

	public virtual void highlightTarget(GameObject go, string Tag)
	{
		cam = Camera.main;
		Vector3 toTarget = go.transform.position - cam.transform.position;
		// Gives the sign of the cross product of the target direction and the camera's forward,
		// measured on the camera's up axis. It is 1 on one side, -1 on the other, and 0 when the
		// target is in line.
		float side = AngleDir(toTarget, cam.transform.forward, cam.transform.up);
		float facing = Vector3.Dot(cam.transform.forward, toTarget);
		Vector3 screenPoint = cam.WorldToScreenPoint(go.transform.position);
		float labelX = screenPoint.x;
		float labelY = Screen.height - screenPoint.y;
		// A positive dot product means the target is in front of the camera, and only then is the
		// screen point usable.
		if (!(facing <= 0f))
		{
			if (!(labelX >= 0f))
			{
				labelX = 0f;
				leftArrowTexture.enabled = true;
				rightArrowTexture.enabled = false;
			}
			else
			{
				leftArrowTexture.enabled = false;
			}
			if (!(labelY >= 0f))
			{
				labelY = 0f;
			}
			// Leaves 20 pixels for the label at the right edge. On a 1920-wide screen, labelX is
			// capped at 1900.
			if (!(labelX <= Screen.width - 20f))
			{
				labelX = Screen.width - 20;
				leftArrowTexture.enabled = false;
				rightArrowTexture.enabled = true;
			}
			else
			{
				rightArrowTexture.enabled = false;
			}
			if (!(labelY <= Screen.height - 20f))
			{
				labelY = Screen.height - 20;
			}
		}
		else if (!(side <= 0f))
		{
			leftArrowTexture.enabled = true;
			rightArrowTexture.enabled = false;
		}
		else
		{
			leftArrowTexture.enabled = false;
			rightArrowTexture.enabled = true;
		}
		// GUITexture positions use viewport units, so the values are scaled back. For example,
		// labelX 960 on a 1920-wide screen gives 0.5, and labelY is flipped back to bottom-up.
		float viewportX = labelX / Screen.width;
		float viewportY = (Screen.height - labelY) / Screen.height;
		// The distance is multiplied by ten and rounded, so 12.34 units shows as 123m.
		float metres = Mathf.Round(Vector3.Distance(centerObject.position, go.transform.position) * 10f);
		if (!(facing <= 0f))
		{
			GUIStyle style = new GUIStyle();
			style.fontStyle = FontStyle.Bold;
			if (Tag == friendlyTag)
			{
				style.normal.textColor = friendlyColor;
				GUI.Label(new Rect(labelX, labelY, 100f, 100f), go.name, style);
			}
			else if (Tag == neutralTag)
			{
				neutralTexture.enabled = true;
				style.normal.textColor = neutralColor;
				DrawOutline(new Rect(labelX, labelY, 100f, 100f), metres + "m", style, Color.black, Color.yellow);
				neutralTexture.gameObject.transform.position = new Vector3(viewportX, viewportY, 0f);
			}
			else
			{
				style.normal.textColor = enemyColor;
				GUI.Label(new Rect(labelX, labelY, 100f, 100f), go.name, style);
			}
		}
		else
		{
			neutralTexture.enabled = false;
		}
	}

	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		// Draws the text four times, one pixel left, right, up and down, in outColor, then once in
		// place in inColor. The Rect is a copy, so the caller's is unchanged, but style is left
		// set to inColor.
		style.normal.textColor = outColor;
		position.x -= 1f;
		GUI.Label(position, text, style);
		position.x += 2f;
		GUI.Label(position, text, style);
		position.x -= 1f;
		position.y -= 1f;
		GUI.Label(position, text, style);
		position.y += 2f;
		GUI.Label(position, text, style);
		position.y -= 1f;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
	}

	public virtual float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		return (dir <= 0f) ? ((!(dir >= 0f)) ? (-1f) : 0f) : 1f;
	}

	public virtual void Main()
	{
	}
}
