/*
 * Sets per-layer culling distances on this object's camera once, in Start. Layers 28 to 31 get
 * their own maximum draw distances.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class T4MCamera : MonoBehaviour
{
	public float BackgroundMaxDistance;

	public float FarMaxDistance;

	public float MiddleMaxDistance;

	public float CloseMaxDistance;

	private float[] distances;

	public T4MCamera()
	{
		this.BackgroundMaxDistance = 1000;
		this.FarMaxDistance = 500f;
		this.MiddleMaxDistance = 300f;
		this.CloseMaxDistance = 100f;
		// There is one slot per Unity layer. Slots left at 0 use the camera's far clip plane.
		this.distances = new float[32];
	}

	public virtual void Start()
	{
		this.distances[28] = this.CloseMaxDistance;
		this.distances[29] = this.MiddleMaxDistance;
		this.distances[30] = this.FarMaxDistance;
		this.distances[31] = this.BackgroundMaxDistance;
		camera.layerCullDistances = this.distances;
	}

	public virtual void Main()
	{
	}
}
