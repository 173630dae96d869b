/*
 * Waits delay seconds, then fades the light's intensity linearly to zero over fadeTime seconds. If
 * the object has no light, the component removes itself at once.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FadeLight : MonoBehaviour
{
	public float delay;

	public float fadeTime;

	private float fadeSpeed;

	private float intensity;

	private Color color;

	public FadeLight()
	{
	}

	public virtual void Start()
	{
		if (base.light == null)
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
		this.intensity = base.light.intensity;
		this.fadeTime = Mathf.Abs(this.fadeTime);
		if (this.fadeTime > 0f)
		{
			// This rate empties the starting intensity in fadeTime seconds. For example, intensity
			// 2 over 0.5 s gives 4 per second. With fadeTime 0 the light fades over one second
			// instead.
			this.fadeSpeed = this.intensity / this.fadeTime;
		}
		else
		{
			this.fadeSpeed = this.intensity;
		}
	}

	public virtual void Update()
	{
		if (this.delay > 0f)
		{
			this.delay -= Time.deltaTime;
		}
		else if (this.intensity > 0f)
		{
			this.intensity -= this.fadeSpeed * Time.deltaTime;
			base.light.intensity = this.intensity;
		}
	}

	public virtual void Main()
	{
	}
}
