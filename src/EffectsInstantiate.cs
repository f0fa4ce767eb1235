using UnityEngine;

public class EffectsInstantiate : MonoBehaviour {


	public string sortingLayerName = "Effects";
	public float destroyTime = 0.6f;
	public int sortingOrder;
	public bool unDestroyCheck;
	
	// Use this for initialization
	void Awake () {
		GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
	}

	void Start () 
	{
		// With unDestroyCheck set the object stays; otherwise it lives destroyTime seconds.
		if (!unDestroyCheck) {
			Destroy(gameObject, destroyTime);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

}
