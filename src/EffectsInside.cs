using UnityEngine;

public class EffectsInside : MonoBehaviour {


	public string sortingLayerName = "Effects2";
	public int sortingOrder = 10;
	
	// Use this for initialization

	void Awake() {
		// Set in Awake so the renderer draws in this layer and order from its first frame.
		GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
	}

	void Start () 
	{
	}
	
	private void EffectHidden(){
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

}
