using UnityEngine;

public class DoNotDistroy : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // Called in Start, so the object survives a scene load only once its first Start has run.
        DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
