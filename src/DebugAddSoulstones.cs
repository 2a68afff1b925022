/*
 * Adds 2000 to the shared dragon souls count once, at scene start.
 */
using UnityEngine;

public class DebugAddSoulstones : MonoBehaviour {
    
	void Start () {
        Singleton<DragonSouls>.Instance.dragonSouls += 2000;
	}
}
