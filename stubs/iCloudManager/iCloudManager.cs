// Stand-in for Stan's Assets iOS Native iCloudManager: the singleton component the scripts reach through Instance.
using UnityEngine;

public class iCloudManager : MonoBehaviour
{
	static iCloudManager instance;

	public static iCloudManager Instance
	{
		get
		{
			if (instance == null) instance = new GameObject("iCloudManager").AddComponent<iCloudManager>();
			return instance;
		}
	}
}
