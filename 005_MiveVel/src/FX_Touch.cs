using UnityEngine;

public class FX_Touch : MonoBehaviour {
    // Use this for initialization
    void Start () {
        Invoke("DestroyMe", 0.8f);
    }
	
	void DestroyMe()
	{
        Destroy(gameObject);
    }
}
