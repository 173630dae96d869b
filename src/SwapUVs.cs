/*
 * On start, copies every uv1 coordinate into the mesh's primary uv channel, replacing what was
 * there.
 */
using UnityEngine;

public class SwapUVs : MonoBehaviour 
{
	void Start () 
	{
		Mesh theMesh = GetComponent<MeshFilter>().mesh;
		Vector2[] UVChannels = new Vector2[theMesh.uv1.Length];
		
		for (int uv=0; uv < UVChannels.Length; uv++) 
		{
			UVChannels[uv] = theMesh.uv1[uv];
		}
		
		theMesh.uv = UVChannels;
	}
}
