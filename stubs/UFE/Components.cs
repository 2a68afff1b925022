// Stand-in for the Universal Fighting Engine (UFE 1.x) asset: the fighter components the scripts look up.
using UnityEngine;

public class ControlsScript : MonoBehaviour
{
	public CharacterInfo myInfo;
}

public class HitBoxesScript : MonoBehaviour { }

public class MecanimControl : MonoBehaviour
{
	// Stand-in only: the clip the animation is playing, set by the host or a test.
	public string currentClipName;

	public string GetCurrentClipName()
	{
		return currentClipName;
	}
}
