using UnityEngine;

public class LevelDoorIndicator : MonoBehaviour {
	//! Bar renderer component
	MeshRenderer barRenderer;
	//! Shine renderer renderer component
	MeshRenderer shineRenderer;
	//! Frame shine renderer renderer renderer component
	MeshRenderer frameShineRenderer;
	//! Initial tint color 1
	Color fromColor1 = new Color(0f,0.356f,0.772f);
	//! Final tint color 1
	Color toColor1 = Color.red;
	//! Initial tint color 2
	Color fromColor2 = new Color(0.14f,0.917f,0.984f);
	//! Final tint color 2
	Color toColor2 = Color.red;
	//! Accumulated time
	float accumTime;
	//! Bar material
	Material barMaterial;
	//! Shine material
	Material shineMaterial;
	//! Frame shine material
	Material frameShineMaterial;

	// Use this for initialization
	void Start ()
	{
		Transform[] doorchildren = gameObject.transform.GetComponentsInChildren< Transform >();
		for( int i = 0; i < doorchildren.Length; ++i )
		{
			if( string.Compare( doorchildren[i].name, "DoorGlow_Bar_dontChangeMat" ) == 0 )
			{
				barRenderer = doorchildren[i].gameObject.GetComponent< MeshRenderer >();
				barMaterial = barRenderer.material;
			}
			else if( string.Compare( doorchildren[i].name, "DoorGlow_Shine_dontChangeMat" ) == 0 )
			{
				shineRenderer = doorchildren[i].gameObject.GetComponent< MeshRenderer >();
				shineMaterial = shineRenderer.material;
			}
			else if( string.Compare( doorchildren[i].name, "Door_Glow_FrameShine_dontChangeMat" ) == 0 )
			{
				frameShineRenderer = doorchildren[i].gameObject.GetComponent< MeshRenderer >();
				frameShineMaterial = frameShineRenderer.material;
			}
		}
	}

	//! Update is called once per frame
	void Update ()
	{
		accumTime += Time.deltaTime * 0.2f;
		SetValue( accumTime );
	}
	
	//! Set the indicator for a given value between 0 & 1 ( differ with 0.51 for an option and 1 for the other )
	public void SetValue( float val )
	{
		// the lenghty texture takes up 51% of the uv, hence a value of 0.51 is full width
		if( barMaterial == null )
		{
			return;
		}
		
		float posU = 0.51f * val;
		barMaterial.mainTextureOffset = new Vector2( posU, 0 );
		barMaterial.color = Color.Lerp( fromColor2, toColor2, val );
		barRenderer.sharedMaterial = barMaterial;
		
		shineMaterial.mainTextureOffset = new Vector2( posU, 0 );

		frameShineMaterial.SetColor( "_TintColor",  Color.Lerp( fromColor1, toColor1, val ) );
		frameShineRenderer.sharedMaterial = frameShineMaterial;
		
		shineMaterial.SetColor( "_TintColor",  Color.Lerp( fromColor1, toColor1, val ) );
		shineRenderer.sharedMaterial = shineMaterial;
	}
}
