/*
 * Holds shared settings that the child terrain tiles read from their parent: distance thresholds
 * for level of detail, path pieces for mesh and texture resources, the rotation and scale given to
 * loaded meshes, a loading switch and the tree prefab. It has no behaviour of its own.
 */
using UnityEngine;

public class TerrainTileParent : MonoBehaviour
{
	// constant datas
	public	int 	columnCount		= 20;
	public  int 	rowCount		= 20;
	
	/// <summary>
	/// Compared with camera distance and meant to rise in this order; with the defaults, under 2 is
	/// close, 2 to 4 far, 4 to 5 the outer band, and 5 or more unloads.
	/// </summary>
	public	float 	closeDistance	= 2.0f;
	public	float 	farDistance		= 4.0f;
	public	float 	tooFarDistance	= 5.0f;
	
	/// <summary>
	/// When set, tiles use only tooFarDistance, to add or remove their trees.
	/// </summary>
	public bool		useLowOnly;
	public Vector3	meshSize;
	public float	textureUVoffsetX;
	public float	textureUVoffsetY;

	// mesh loading params
	public bool		enableMeshLoading = true;
	
	// save some mesh load paths
	public string 	meshPathLowPrefix	= "Terrain/Meshes/mesh_";
	public string 	meshPathMedPrefix	= "Terrain/Meshes/mesh_";
	public string 	meshPathHighPrefix	= "Terrain/Meshes/mesh_";
	
	/// <summary>
	/// Paths join prefix, x&lt;col&gt;_y&lt;row&gt;_ and postfix; e.g. the low mesh for column 3,
	/// row 7 is Terrain/Meshes/mesh_x3_y7_r8.
	/// </summary>
	public string 	meshLowPostfix		= "r8";
	public string 	meshMedPostfix		= "r16";
	public string 	meshHighPostfix		= "r32";
	
	public float	meshLocalScale		= 1.0f;
	/// <summary>
	/// Applied with Rotate after the mesh is created at the tile's position and rotation.
	/// </summary>
	public Vector3	meshEulerAngle		= new Vector3 ( -90.0f, 0.0f, 0.0f );
	
	// save some texture load paths
	public string 	texturePathLowPrefix  = "Terrain/Textures/512/image";
	public string 	texturePathMedPrefix  = "Terrain/Textures/1024/image";
	public string 	texturePathHighPrefix = "Terrain/Textures/2048/image";
	
	public string 	textureLowPostfix  = "r512";
	public string 	textureMedPostfix  = "r1024";
	public string 	textureHighPostfix = "r2048";
	
	public float	textureUVscaleX = 1.0f;
	public float	textureUVscaleY = 1.0f;
	
	// object
	public GameObject	treePrefab;
}
