using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Each GUI pass labels tagged enemy, friendly and neutral objects near the player and switches
/// edge arrows toward them.
/// </summary>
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
		GameObject gameObject = GameObject.FindWithTag(this.playerTag);
		// An object tagged playerTag must exist at Start, or this throws.
		this.centerObject = gameObject.transform;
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
		GameObject[] array = GameObject.FindGameObjectsWithTag(Tag);
		GameObject[] array2 = array;
		int length = array2.Length;
		for (int i = 0; i < length; i++)
		{
			float num2 = Vector3.Distance(this.centerObject.transform.position, array2[i].transform.position);
			// Skips any object with the player's name, not just the player, and anything at or
			// beyond TagMinimumDistance.
			if (!(array2[i].name == this.centerObject.gameObject.name) && !(num2 >= this.TagMinimumDistance))
			{
				// The arrow and neutral textures are shared, so the last target processed in a
				// pass sets their state.
				highlightTarget(array2[i], Tag);
			}
		}
	}

	public virtual void highlightTarget(GameObject go, string Tag)
	{
		cam = Camera.main;
		Vector3 vector3 = go.transform.position - cam.transform.position;
		// +1 or -1 gives the side of the target; it is used only when the target is behind the
		// camera.
		float num = AngleDir(vector3, cam.transform.forward, cam.transform.up);
		float num2 = Vector3.Dot(cam.transform.forward, vector3);
		Vector3 vector = cam.WorldToScreenPoint(go.transform.position);
		float num3 = vector.x;
		// Flips y because screen points start at the bottom-left and GUI rects start at the
		// top-left.
		float num4 = (float)Screen.height - vector.y;
		// In front of the camera, the label is clamped on screen with 20 px kept at the right and
		// bottom, and an arrow shows when clamped left or right.
		if (!(num2 <= 0f))
		{
			if (!(num3 >= 0f))
			{
				num3 = 0f;
				leftArrowTexture.enabled = true;
				rightArrowTexture.enabled = false;
			}
			else
			{
				leftArrowTexture.enabled = false;
			}
			if (!(num4 >= 0f))
			{
				num4 = 0f;
			}
			if (!(num3 <= (float)Screen.width - 20f))
			{
				num3 = (float)(Screen.width - 20);
				leftArrowTexture.enabled = false;
				rightArrowTexture.enabled = true;
			}
			else
			{
				rightArrowTexture.enabled = false;
			}
			if (!(num4 <= (float)Screen.height - 20f))
			{
				num4 = (float)(Screen.height - 20);
			}
		}
		else if (!(num <= 0f))
		{
			leftArrowTexture.enabled = true;
			rightArrowTexture.enabled = false;
		}
		else
		{
			leftArrowTexture.enabled = false;
			rightArrowTexture.enabled = true;
		}
		float num5 = num3 / (float)Screen.width;
		// Viewport coordinates from 0 to 1, starting bottom-left; x 480 on a 960 px screen gives
		// 0.5.
		float num6 = ((float)Screen.height - num4) / (float)Screen.height;
		// Shows ten times the world distance, rounded: 12.34 units reads 123m.
		float num7 = Mathf.Round(Vector3.Distance(centerObject.position, go.transform.position) * 10f);
		if (!(num2 <= 0f))
		{
			GUIStyle gUIStyle = new GUIStyle();
			gUIStyle.fontStyle = FontStyle.Bold;
			if (Tag == friendlyTag)
			{
				gUIStyle.normal.textColor = friendlyColor;
				GUI.Label(new Rect(num3, num4, 100f, 100f), go.name, gUIStyle);
			}
			else if (Tag == neutralTag)
			{
				neutralTexture.enabled = true;
				gUIStyle.normal.textColor = neutralColor;
				DrawOutline(new Rect(num3, num4, 100f, 100f), num7 + "m", gUIStyle, Color.black, Color.yellow);
				neutralTexture.gameObject.transform.position = new Vector3(num5, num6, 0f);
			}
			else
			{
				gUIStyle.normal.textColor = enemyColor;
				GUI.Label(new Rect(num3, num4, 100f, 100f), go.name, gUIStyle);
			}
		}
		else
		{
			// Behind the camera there is no label, and the neutral marker is hidden.
			neutralTexture.enabled = false;
		}
	}

	/// <summary>
	/// Draws the text in outColor at one pixel left, right, up and down, then in inColor at the
	/// given spot; the style keeps inColor afterward.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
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
		Vector3 lhs = Vector3.Cross(fwd, targetDir);
		float num = Vector3.Dot(lhs, up);
		// Returns 1, -1 or 0 from the sign of the cross product along up; parallel vectors give 0.
		return (num <= 0f) ? ((!(num >= 0f)) ? (-1f) : 0f) : 1f;
	}

	public virtual void Main()
	{
	}
}
