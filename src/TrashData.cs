using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps deleted elements of a mind map so their content stays in memory.
/// </summary>
public class TrashData : MonoBehaviour {
    public List<Element> trashElement = new List<Element>();
	// Start is called before the first frame update
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
