using UnityEngine;

/// <summary>
/// Holds no logic; the Awake and Start methods are empty.
/// </summary>
public class iad_lisner : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
	}
	void Start () 
	{		
	}
	}
