/*
 * An empty behaviour; its Start and Update have no statements.
 */
using UnityEngine;

public class printHPPlayer : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		
	}
}
