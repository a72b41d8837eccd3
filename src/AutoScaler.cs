using UnityEngine;

public class AutoScaler : MonoBehaviour {
	public float minScale = 0.9f;
	public float maxScale = 1.2f;
	public float scaleSpeed = 3.0f;
	
	private float accumTimeScale;
	private Transform transf;

	
	// Use this for initialization
	void Start () {
		transf = transform;
	}
	
	// Update is called once per frame
	void Update () {
		accumTimeScale += Time.deltaTime * scaleSpeed;
		
		transf.localScale = Vector3.one * ((Mathf.Abs(Mathf.Sin(accumTimeScale))) * (maxScale - minScale) + minScale);
	}
}
