using UnityEngine;

/// <summary>
/// A single grid tile at col and row. Paths, distance thresholds and the tree prefab come from the
/// TerrainTileParent on its parent.
/// </summary>
public class TerrainTile : MonoBehaviour 
{
	public int			col;
	public int			row;
	private GameObject	instance;
	private Transform	terrainMesh;	// the mesh within the mesh prefab file
	private Renderer	terrainRenderer;
	private bool		visible = false;
	
	private Vector3[]	treeObjPos = new Vector3[0];	// stays empty without map or mesh
	private GameObject[]	treeObjs;
	private TerrainTileParent	tp;	// pronounced "T.P." as you might find in many shopping complex
	int			counter = 0;
	
	int mode = -1;
	
	void Start () 
	{
		if (tp == null)		tp = transform.parent.gameObject.GetComponent<TerrainTileParent>();
		
		string basePath = "Terrain/Maps/";
		string path = basePath + "map_x" + col + "_y" + row;
		
		// Pure green pixels in this map mark tree spots.
		Texture2D tex = (Texture2D) Resources.Load(path);
		
		if (tex == null)
		{
			Debug.LogError ("Could not find:"+path);
			return;
		}
		
		// Find Mesh Object
		Transform meshTf = transform.Find("mesh__x" + col + "_y" + row + "_1024(Clone)/TerrainMesh");

		// set size of each pixels
		if (meshTf != null && tex != null)
		{
			// World size of one map pixel across the mesh bounds. For example, a 1024-unit wide
			// mesh with a 512-pixel map gives 2 units per pixel.
			Vector2		unit = new Vector2 ( meshTf.renderer.bounds.size.x / tex.width, meshTf.renderer.bounds.size.z / tex.height );
			
			// scan for target texture color
			int cnt = 0;
			for ( int i = 0; i < tex.width ;i++ )
			{
				for ( int j = 0; j < tex.height ;j++ )
				{
					Color pixel = tex.GetPixel(i, j);
				
					if (pixel == Color.green)	// only want tree location texture pixel
						cnt++;
				}
			}
			
			// The first pass only counts, so the array can be sized before positions are measured.
			// Spots whose raycast misses are cut off the end afterwards.
			treeObjPos = new Vector3[ cnt ];	// local memory address for unit moving transforms
			
			int c = 0;
			for ( int i = 0;i < tex.width ;i++ )
			{
				for (int j = 0; j < tex.height; j++)
				{
					Color pixel = tex.GetPixel(i, j);

					if (pixel == Color.green)	// only want tree location texture pixel
					{
						// re-measure the actual position from the terrain mesh
						Vector3 temPos = new Vector3(transform.position.x+(i*unit.x), transform.position.y+20.0f, transform.position.z+(j*unit.y));
						RaycastHit hit;
						// The ray starts 20 units above the tile and reaches 50 units, so ground
						// must lie between 20 above and 30 below the tile origin.
						if ( Physics.Raycast(temPos, -transform.up, out hit, 50.0f) )
						{
							treeObjPos[c] = hit.point;	c++;
						}
					}
				}
			}
			System.Array.Resize(ref treeObjPos, c);
		}

		treeObjs = new GameObject[treeObjPos.Length];
	}

	// Calculate a uv-map mapping each vertex of the mesh to a point 
	// in the reference texture, given in coordinates ranging from 
	// (0,0) to (1,1).
	// This is a completely generic routine and should work for all 
	// meshes.
	public Vector2[] calcUV(Mesh mesh)
	{
		// Divides x and y by the bounds size and flips the sign of x, without shifting by bounds
		// min. For example, x 5 in width 10 gives u -0.5.
		Vector2[]	UVs;
		Vector3[]	points = mesh.vertices;
		UVs = new Vector2[points.Length];

		Bounds bounds = mesh.bounds;

		for ( int i=0; i < UVs.Length; i++ ) 
		{
			UVs[i].x = points[i].x / bounds.size.x;
			UVs[i].y = points[i].y / bounds.size.y;
			UVs[i].x = -UVs[i].x;
		}
		return UVs;
	}
	
	public void cleanDummy()
	{
		// cleanse
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
        	// Removes every child, including the loaded mesh and any trees, immediately rather
        	// than at frame end; from the last, so none is skipped.
        	DestroyImmediate ( transform.GetChild(i).gameObject );
		}
	}
	
	public void loadDummy()
	{
		if (tp == null)		tp = transform.parent.gameObject.GetComponent<TerrainTileParent>();
		
		// With the defaults this yields names like Terrain/Meshes/mesh_x3_y7_r8.
		string meshPath = tp.meshPathLowPrefix + "x" + col + "_y" + row + "_" + tp.meshLowPostfix;
			string texturePath = tp.texturePathLowPrefix + "x" + col + "_y" + row + "_" + tp.textureLowPostfix;
		
		loadMesh (meshPath, texturePath);
	}

	public void loadMesh(string meshFilePath, string textureFilePath)
	{
		if (tp == null)		tp = transform.parent.gameObject.GetComponent<TerrainTileParent>();

		// load Mesh GameObject
		GameObject loadedGameObj = (GameObject) Resources.Load ( meshFilePath );
		if ( !loadedGameObj )
		{
			Debug.LogError ( "Cannot find :" + meshFilePath );
				return;
		}
		
		// mark will be deleted
		if (instance != null)
		{
			// The same prefab is already loaded, so it is kept rather than reinstantiated.
			if (loadedGameObj.name + "(Clone)" == instance.name)
				return;
			
			Destroy ( instance );
		}
		
		// instantiate new model
		instance = (GameObject)Instantiate( loadedGameObj, transform.position, transform.rotation );
	
		// The rotation is applied after spawning at the tile's pose, so meshEulerAngle is relative
		// to the tile.
		instance.transform.Rotate ( tp.meshEulerAngle );
			instance.transform.parent		= transform;
			instance.transform.localScale   = new Vector3 ( tp.meshLocalScale, tp.meshLocalScale, tp.meshLocalScale );
		
		terrainMesh = instance.transform.Find ( "TerrainMesh" );
		
		// Reading .mesh gives this instance its own mesh copy, so replacing uv leaves the asset
		// untouched.
		Mesh tm				= terrainMesh.GetComponent<MeshFilter> ().mesh;
		tm.uv				= calcUV ( tm );		
		
		// Set Mesh Collider for phyisc collision events
		terrainMesh.gameObject.AddComponent("MeshCollider");
	}
	
	void LateUpdate()
	{
		if (tp == null)		tp = transform.parent.gameObject.GetComponent<TerrainTileParent>();
		
		if ( tp.enableMeshLoading )		meshLoader ();
	}

	void meshLoader()
	{
		if (tp == null)		tp = transform.parent.gameObject.GetComponent<TerrainTileParent>();
		
		// Distance from the main camera picks the mode on every frame.
		float distance = Vector3.Distance(Camera.mainCamera.transform.position, transform.position);	// use this for distance checking

	  if (tp.useLowOnly)
	  {
		if (distance < tp.tooFarDistance)
		{
			// Trees spawn only on the transition into mode 2, not on each frame the tile stays
			// near.
			if ( mode != 2 )
			{
				Debug.Log ("Load "+gameObject.name);
				for (int i = 0; i < treeObjPos.Length; i++)
				{
					treeObjs[i] = (GameObject)Instantiate(tp.treePrefab, treeObjPos[i], transform.rotation);
					treeObjs[i].transform.parent = transform;
					treeObjs[i].layer = 28;
				}
			}	mode = 2;
		}
		else
		{
			mode = -1;
			if (instance != null)
			{
				for (int i = 0; i < treeObjPos.Length; i++)
				{
					Destroy ( treeObjs[i] );
				}
			}
		}
	  }
	  else
	  {
		// Without useLowOnly only the mode changes. Bands are checked close, far, tooFar in order,
		// and beyond tooFar the mesh is destroyed.
		if (distance < tp.closeDistance)
		{
			mode = 0;
		}
		else if (distance >= tp.closeDistance && distance < tp.farDistance)
		{
			mode = 1;
		}
		else if (distance >= tp.farDistance && distance < tp.tooFarDistance)
		{
			mode = 2;
		}
		else
		{
			mode = -1;
			if (instance != null)
			{
				Destroy ( instance );
			}
		}
	  }
	}
	
	void OnBecameVisible()
	{
	}

	void OnBecameInvisible()
	{
	}
}
