/*
 * On Awake, reparents the listed buildings under one parent, then shifts that parent along z by
 * backwardsOffset.
 */
using UnityEngine;

public class BuildingsPlaceFix : MonoBehaviour
{
	public Transform[] buildings;
	public Transform newParent;
	public float backwardsOffset;

	void Awake ()
	{
		foreach(Transform building in buildings)
		{
			building.parent = newParent;
		}

		Vector3 pos = newParent.transform.position;
		pos.z += backwardsOffset;
		newParent.transform.position = pos;
	}
}
