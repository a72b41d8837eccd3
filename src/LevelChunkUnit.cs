/*
 * Assembles one wagon-shaped level chunk at runtime and manages what lives in it. InstantiateParts
 * gives the floor the level material, then, unless the chunk is a connector, collects pickup
 * generators, loads any missing wall, ceiling, roof, outer-wall and door prefabs from Resources
 * under Prefabs/Train according to the wall and ceiling types, and merges their meshes into one
 * mesh on this object. Items are rolled from ItemReference children and recycled under this
 * object's instance id when it is destroyed. OnEnter and OnLeave mark the chunk as current, which
 * gates the flicker in Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelChunkUnit : MonoBehaviour
{
	//! Floor and sides mesh that form the main floor
	[HideInInspector]
	public LevelFloor floor;
	//! Walls to the left of the floor
	[HideInInspector]
	public LevelWall leftWall;
	//! Walls to the right of the floor
	[HideInInspector]
	public LevelWall rightWall;
	//! Top part
	[HideInInspector]
	public LevelCeil ceil;
	//! Door mesh
	[HideInInspector]
	public LevelInnerDoor innerDoor;
	protected LevelOuterFloor outerFloor;
	//! Walls to the left of the pit
	protected LevelOuterWall leftOuterWall;
	//! Walls to the right of the pit
	protected LevelOuterWall rightOuterWall;
	//! Outer part
	protected LevelRoof roof;
	//! Door mesh
	protected LevelOuterDoor outerDoor;
	//! Length of this level unit in game units
	public float chunkLength = 90;
	//! Left internal wall
	[HideInInspector]
	public int leftWallType = 3;
	//! Right internal wall
	[HideInInspector]
	public int rightWallType = 3;
	//! Top external wall
	[HideInInspector]
	public int ceilType = CeilType.SOLID;
	//! True if the wagon is a connector
	public bool IsConnector = false;
	public bool CanBeDisabled = true;
	/// <summary>
	/// When false, Update returns at once, so the chunk never flickers even with flicker set.
	/// </summary>
	public bool CanHideInnerOrOuterParts = true;
	//! True if the chunk should flicker
	public bool flicker = false;
	private MeshRenderer[] meshRenderers;
	
	/// <summary>
	/// Filled on first access from all child MeshRenderers, inactive ones included, and cached from
	/// then on, so renderers added or removed afterwards are not reflected.
	/// </summary>
	public MeshRenderer[] MeshRenderers {
		get {
			if (!meshRenderersCached) {
				meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>(true);
				meshRenderersCached = true;
			}
			return meshRenderers;
		}
	}
	
	private bool meshRenderersCached;
	private bool freezeItems;
	
	/// <summary>
	/// Set by InstantiateParts for non-connector chunks; while null, PlacePickups and
	/// RecyclePickups do nothing.
	/// </summary>
	private PickeableItemGenerator[] pickeableItemGeneratorList;
	
	/// <summary>
	/// Items taken from ItemFactory under this object's instance id; OnDestroy hands them back.
	/// </summary>
	private List<Item> chunkItems = new List<Item>();
	
	/// <summary>
	/// Meshes created at runtime by combineMeshes; Unity does not free these with the GameObject,
	/// so OnDestroy destroys them.
	/// </summary>
	private List<Mesh> meshesToDestroy = new List<Mesh>();

	/// <summary>
	/// Place all the pick ups of the chunks
	/// </summary>
	public void PlacePickups()
	{
		if( pickeableItemGeneratorList != null )
		{
			for( int i = 0; i < pickeableItemGeneratorList.Length; ++i )
			{
				pickeableItemGeneratorList[i].GenerateItem();
			}
		}
	}

	/// <summary>
	/// Recycle all the pickups of the chunk
	/// </summary>
	public void RecyclePickups()
	{
		if( pickeableItemGeneratorList != null )
		{
			for( int i = 0; i < pickeableItemGeneratorList.Length; ++i )
			{
				pickeableItemGeneratorList[i].Recycle();
			}
		}
	}

	/// <summary>
	/// Asks each spawned item that still exists to fix its position relative to its reference;
	/// destroyed entries test false through Unity's object check and are skipped. The loop runs
	/// while freezeItems is false, and the flag is cleared afterwards.
	/// </summary>
	public void FreezeItemPositions()
	{
		if (!freezeItems) {
			for (int i=0; i < chunkItems.Count; i++) {
				if (chunkItems [i]) {
					chunkItems [i].FreezePositionWithRespectToReference();
				}
			}
		}
		freezeItems = false;
	}
	
	ChunkFlicker chunkFlicker;
	
	void Update()
	{
		if( !CanHideInnerOrOuterParts )
		{
			return;
		}
		
		// Runs only on the current chunk and only while the player's y position is below 12; the
		// ChunkFlicker is created on the first such frame and reused, driving the shared level
		// material.
		if( flicker && chunkIsCurrent )
		{
			if( CharHelper.GetPlayerTransform().position.y < 12 )
			{
				if( chunkFlicker == null )
				{
					chunkFlicker = new ChunkFlicker();
				}
				chunkFlicker.Flicker( lvlMaterial );
			}
		}
	}
	
	/// <summary>
	/// Merges the meshes of every part that exists into one mesh on this object, drawn with
	/// lvlMaterial. Each source part loses its MeshFilter and MeshRenderer, so afterwards only the
	/// combined mesh draws them; their GameObjects and any colliders stay.
	/// </summary>
	void combineMeshes(Material lvlMaterial)
	{
		List<CombineInstance> combineList = new List<CombineInstance>();
		
		if (floor != null) {
			addMeshFilterToCombineList(floor.gameObject,combineList);
		}
		
		if (leftWall != null) {
			addMeshFilterToCombineList(leftWall.gameObject,combineList);
		}
		
		if (rightWall != null) {
			addMeshFilterToCombineList(rightWall.gameObject,combineList);
		}

		if (roof != null) {
			addMeshFilterToCombineList(roof.gameObject,combineList);
		}
		
		if (leftOuterWall != null) {
			addMeshFilterToCombineList(leftOuterWall.gameObject,combineList);
		}
		
		if (rightOuterWall != null) {
			addMeshFilterToCombineList(rightOuterWall.gameObject,combineList);
		}
		
		if (ceil != null) {
			addMeshFilterToCombineList(ceil.gameObject,combineList);
		}
		
		// Only the door frame is merged, not the moving door chunks; the inner door's local z is
		// passed as extra offset so the frame sits at the door's position along the chunk.
		if (innerDoor != null && innerDoor.doorFrame != null) {
			addMeshFilterToCombineList(innerDoor.doorFrame,combineList, innerDoor.transform.localPosition.z);
		}

		if (outerDoor != null && outerDoor.doorFrame != null) {
			addMeshFilterToCombineList(outerDoor.doorFrame,combineList);
		}
		
		CombineInstance[] resCombine = new CombineInstance[combineList.Count];
		
		for (int i=0; i<resCombine.Length;i++) {
			resCombine[i] = combineList[i];
		}
		

		MeshFilter resMeshFilter = gameObject.GetComponent<MeshFilter>();

		if (resMeshFilter == null) {
			resMeshFilter = gameObject.AddComponent<MeshFilter>();
		}
		resMeshFilter.mesh = new Mesh();
		meshesToDestroy.Add(resMeshFilter.mesh);
		
		resMeshFilter.mesh.CombineMeshes(resCombine);
		
		MeshRenderer resMeshRenderer = gameObject.GetComponent<MeshRenderer>();
		if (resMeshRenderer == null) {
			resMeshRenderer = gameObject.AddComponent<MeshRenderer>();
		}
		
		resMeshRenderer.sharedMaterial = lvlMaterial;
		
		resMeshFilter.sharedMesh.Optimize();
		
		gameObject.transform.gameObject.SetActive(true);
		gameObject.layer = Layer.FloorBaseNum;
	}
	
	/// <summary>
	/// Records one part's mesh and transform for combining, then strips its MeshFilter and
	/// MeshRenderer. A part without a MeshFilter is skipped.
	/// </summary>
	private void addMeshFilterToCombineList(GameObject go,List<CombineInstance> combineList, float addZOffset=0f)
	{
		MeshFilter meshFilter = go.GetComponent<MeshFilter>();
		if(meshFilter == null){
			return;
		}
		CombineInstance combineInst = new CombineInstance();
		combineInst.mesh = meshFilter.sharedMesh;
		// World z is swapped for local z plus addZOffset only while the matrix is read, then
		// restored: the combined mesh is drawn through this chunk's own transform, so for an
		// unrotated chunk the chunk's z would otherwise count twice. E.g. a wall at local z 0 in a
		// chunk at world z 900 is baked at z 0 and shown at 900.
		Vector3 currentPos = meshFilter.transform.position;
		meshFilter.transform.position = new Vector3 (meshFilter.transform.position.x,meshFilter.transform.position.y,meshFilter.transform.localPosition.z + addZOffset );
		combineInst.transform = meshFilter.transform.localToWorldMatrix;
		meshFilter.transform.position = currentPos;
		Destroy(meshFilter);
		Destroy(go.GetComponent<MeshRenderer>());
		combineList.Add(combineInst);
	}

	/// <summary>
	/// Destroys the runtime meshes, then returns each spawned item under the same instance id used
	/// to take it; destroyed items, or a missing factory during teardown, are skipped.
	/// </summary>
	public void OnDestroy()
	{
		foreach( Mesh lm in meshesToDestroy )
		{
			Object.DestroyImmediate( lm );
		}
		for(int i = 0; i < chunkItems.Count; ++i) {
			if (ItemFactory.Instance && chunkItems[i]) {
				chunkItems[i].Recycle(GetInstanceID());
			}
		}
	}
	
	/// <summary>
	/// Rolls each ItemReference below this object once: Random.Range(0f, 1f) is compared with prob,
	/// so prob 0.25 spawns about one time in four and prob 0 never does. ItemFactory.Instance must
	/// exist, and chunkItems is appended to, not cleared.
	/// </summary>
	public void InstantiateItems()
	{
		ItemReference[] referencesList = gameObject.GetComponentsInChildren<ItemReference>();
		
		for (int i = 0; i < referencesList.Length; i++) {
			if(Random.Range(0f,1f) < referencesList[i].prob ){
				chunkItems.Add(ItemFactory.Instance.GetItem(referencesList[i],GetInstanceID()));
			}
		}
	}
	
	bool chunkIsCurrent = false;
	
	/// <summary>
	/// The level material is assigned as sharedMaterial to many renderers, so setting
	/// _DiffuseIntensity to 1 here affects all of them.
	/// </summary>
	public void OnEnter()
	{
		chunkIsCurrent = true;
		if (lvlMaterial != null) {
			lvlMaterial.SetFloat ( "_DiffuseIntensity", 1f );
		}
	}

	public void OnLeave()
	{
		chunkIsCurrent = false;
	}
	
	Material lvlMaterial;
	
	public string originalChunkName;
	
	/// <summary>
	/// Parts already assigned are kept and not reloaded; wagonNum goes to the inner door's digit
	/// display and isBonus swaps solid side walls for the bonus variant.
	/// </summary>
	public void InstantiateParts( Material lvlMaterial, bool isBonus, int wagonNum )
	{
		this.lvlMaterial = lvlMaterial;
		
		string prefabName = null;
		// Connectors stop right after the floor material is set, so they get no walls, doors,
		// pickup generators or combined mesh.
		if(floor == null) {
			floor = gameObject.GetComponentInChildren<LevelFloor>();
		}
		if( floor != null )
		{
			floor.ChangeMaterialToLvlMaterial( lvlMaterial );
		}
		if (IsConnector) {
			return;
		}
		
		pickeableItemGeneratorList = gameObject.GetComponentsInChildren<PickeableItemGenerator>();
		
		if( leftWall == null )
		{
			if (leftWallType == WallType.SOLID)
				{
				string[] solidArray = { "leftWallBasic", "leftWallBasic2", "leftWallBasic3", "leftWallBasic4" };
				if (isBonus) {
					prefabName = "leftWallBonus";
				}else {
					// Random.Range with int bounds excludes the upper bound, so the index is 0 to
					// 3 here.
					int randItem = Random.Range(0, solidArray.Length );
					prefabName = solidArray[randItem];
				}
			}
			else if (leftWallType == WallType.WINDOW)
				{
				string[] windowedArray = { "leftWallWindow", "leftWallFullWindow" };
				int randItem = Random.Range(0, windowedArray.Length );
				prefabName = windowedArray[randItem];
			}
			else
				{
				// Reached for any type other than SOLID and WINDOW, NONE included; for NONE the
				// chosen name goes unused because the load below is skipped.
				string[] randomAllArray = { "leftWallBasic", "leftWallBasic2", "leftWallBasic3", "leftWallBasic4", "leftWallWindow", "leftWallFullWindow" };
				int randItem = Random.Range(0, randomAllArray.Length );
				prefabName = randomAllArray[randItem];
			}
	
			
			if (leftWallType != WallType.NONE)
				{
				// Prefab retrieval
				GameObject resPrefab = Resources.Load< GameObject >( string.Format( "Prefabs/Train/{0}", prefabName ) );
				// Instantiates the prefab
				GameObject wall = Instantiate( resPrefab );
				
				leftWall = wall.GetComponent<LevelWall>();
				wall.transform.parent = transform;
				// Parenting keeps the world position, so local z is forced to 0 to align the wall
				// with this chunk's origin while the prefab's x and y offsets stay.
				wall.transform.localPosition = new Vector3( wall.transform.localPosition.x, wall.transform.localPosition.y, 0 );
				leftWall.ChangeMaterialToLvlMaterial( lvlMaterial );
			}
		}

		if( rightWall == null )
		{
			if (rightWallType == WallType.SOLID)
				{
				string[] solidArray = { "rightWallBasic", "rightWallBasic2", "rightWallBasic3", "rightWallBasic4" };
				if (isBonus) {
					prefabName = "rightWallBonus";
				}else {
					int randItem = Random.Range(0, solidArray.Length );
					prefabName = solidArray[randItem];
				}
			}
			else if (rightWallType == WallType.WINDOW)
				{
				string[] windowedArray = { "rightWallWindow", "rightWallFullWindow" };
				int randItem = Random.Range(0, windowedArray.Length );
				prefabName = windowedArray[randItem];
			}
			else
				{
				string[] randomAllArray = { "rightWallBasic", "rightWallBasic2", "rightWallBasic3", "rightWallBasic4", "rightWallWindow", "rightWallFullWindow" };
				int randItem = Random.Range(0, randomAllArray.Length );
				prefabName = randomAllArray[randItem];
			}

			
			
			if (rightWallType != WallType.NONE )
				{
				// Prefab retrieval
				GameObject resPrefab = Resources.Load< GameObject >( string.Format( "Prefabs/Train/{0}", prefabName ) );
				// Instantiates the prefab
				GameObject wall = Instantiate( resPrefab );
				rightWall = wall.GetComponent<LevelWall>();
				wall.transform.parent = transform;
				wall.transform.localPosition = new Vector3( wall.transform.localPosition.x, wall.transform.localPosition.y, 0 );
				rightWall.ChangeMaterialToLvlMaterial( lvlMaterial );
			}
		}
		
		// The ceiling picks one of its variants through SelectOneCeil before taking the material.
		if( ceil == null && ceilType != CeilType.NONE )
		{
			prefabName = "ceil";
			
			GameObject upperSolidWallPrefab = Resources.Load< GameObject >( string.Format( "Prefabs/Train/{0}", prefabName ) );
			GameObject upperSolidWallSprite = Instantiate( upperSolidWallPrefab );
			ceil = upperSolidWallSprite.GetComponent<LevelCeil>();
			if( ceil != null )
			{
				ceil.SelectOneCeil();
				ceil.ChangeMaterialToLvlMaterial( lvlMaterial );
			}
			upperSolidWallSprite.transform.parent = transform;
			upperSolidWallSprite.transform.localPosition = new Vector3( upperSolidWallSprite.transform.localPosition.x, upperSolidWallSprite.transform.localPosition.y, 0 );
		}
		
		if( roof == null && ceilType != CeilType.NONE )
		{
			prefabName = "roof";
			
			// Prefab retrieval
			GameObject resPrefab = Resources.Load< GameObject >( string.Format( "Prefabs/Train/{0}", prefabName ) );
			// Instantiates the prefab
			GameObject roofSprite = Instantiate( resPrefab );
			roof = roofSprite.GetComponent<LevelRoof>();
			roofSprite.transform.parent = transform;
			roofSprite.transform.localPosition = new Vector3( roofSprite.transform.localPosition.x, roofSprite.transform.localPosition.y, 0 );
			// Assumes the roof and outer-wall prefab roots each carry a MeshRenderer.
			roofSprite.GetComponent<MeshRenderer>().sharedMaterial = lvlMaterial;
		}
		
		// Each side gets an outer wall whenever its type is not NONE, even if its inner wall was
		// already assigned.
		if( leftOuterWall == null && leftWallType != WallType.NONE )
		{
			prefabName = "leftOuterWall";
			
			// Prefab retrieval
			GameObject resPrefab = Resources.Load< GameObject >( string.Format( "Prefabs/Train/{0}", prefabName ) );
			// Instantiates the prefab
			GameObject leftSolidOuterWallrSprite = Instantiate( resPrefab );
			leftOuterWall = leftSolidOuterWallrSprite.GetComponent<LevelOuterWall>();
			leftSolidOuterWallrSprite.transform.parent = transform;
			leftSolidOuterWallrSprite.transform.localPosition = new Vector3( leftSolidOuterWallrSprite.transform.localPosition.x, leftSolidOuterWallrSprite.transform.localPosition.y, 0 );
			leftSolidOuterWallrSprite.GetComponent<MeshRenderer>().sharedMaterial = lvlMaterial;
		}
		if( rightOuterWall == null && rightWallType != WallType.NONE )
		{
			prefabName = "rightOuterWall";
			
			// Prefab retrieval
			GameObject resPrefab = Resources.Load< GameObject >( string.Format( "Prefabs/Train/{0}", prefabName ) );
			// Instantiates the prefab
			GameObject rightSolidOuterWallSprite = Instantiate( resPrefab );
			rightOuterWall = rightSolidOuterWallSprite.GetComponent<LevelOuterWall>();
			rightSolidOuterWallSprite.transform.parent = transform;
			rightSolidOuterWallSprite.transform.localPosition = new Vector3( rightSolidOuterWallSprite.transform.localPosition.x, rightSolidOuterWallSprite.transform.localPosition.y, 0 );
			rightSolidOuterWallSprite.GetComponent<MeshRenderer>().sharedMaterial = lvlMaterial;
		}
		
		if (leftWallType != WallType.NONE || rightWallType != WallType.NONE)
		{
			// Inner door
			if( innerDoor == null )
			{
				prefabName = "innerDoorWithIndicator";
				
				GameObject resInnerDoorPrefab = Resources.Load< GameObject >( string.Format( "Prefabs/Train/{0}", prefabName ) );
				GameObject innerDoor = Instantiate( resInnerDoorPrefab );
				innerDoor.transform.parent = transform;
				// Resets the instance to the prefab's own local position, placing the door at that
				// offset inside this chunk.
				innerDoor.transform.localPosition = new Vector3( resInnerDoorPrefab.transform.localPosition.x, resInnerDoorPrefab.transform.localPosition.y, resInnerDoorPrefab.transform.localPosition.z );
				MeshRenderer[] doorrends = innerDoor.GetComponentsInChildren<MeshRenderer>();
				for( int i = 0; i < doorrends.Length; ++i )
				{
					// Renderers whose names contain _dontChangeMat, such as the glow parts
					// LevelDoorIndicator animates, keep their own materials.
					if( doorrends[i].name.IndexOf( "_dontChangeMat" ) == -1 )
					{
						doorrends[i].sharedMaterial = lvlMaterial;
					}
				}
				
				// The local variable shadows the field, so the field is set through this; the
				// prefab must carry LevelInnerDoor with a digitController.
				this.innerDoor = innerDoor.GetComponent<LevelInnerDoor>();
				this.innerDoor.digitController.SetValue( wagonNum );
			}
			
			
			if( outerDoor == null )
			{
				prefabName = "outerDoor";
				
				GameObject resOuterDoorPrefab = Resources.Load< GameObject >( string.Format( "Prefabs/Train/{0}", prefabName ) );
				GameObject outerDoorObject = Instantiate( resOuterDoorPrefab );
				outerDoor = outerDoorObject.GetComponent<LevelOuterDoor>();
				outerDoorObject.transform.parent = transform;
				outerDoorObject.transform.localPosition = new Vector3( resOuterDoorPrefab.transform.localPosition.x, resOuterDoorPrefab.transform.localPosition.y, resOuterDoorPrefab.transform.localPosition.z );
				MeshRenderer[] doorrends = outerDoorObject.GetComponentsInChildren<MeshRenderer>();
				for( int i = 0; i < doorrends.Length; ++i )
				{
					doorrends[i].sharedMaterial = lvlMaterial;
				}
			}
		}
		
		combineMeshes(lvlMaterial);
	}
}
