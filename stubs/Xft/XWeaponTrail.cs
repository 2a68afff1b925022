// Stand-in for the X-WeaponTrail asset (namespace Xft): the trail component's on/off state; nothing is drawn.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
		public bool isActive;
		public bool isFading;
		float fadeLeft;

		public void Activate()
		{
			isActive = true;
			isFading = false;
		}

		public void Deactivate()
		{
			isActive = false;
			isFading = false;
		}

		// The trail fades out over fadeTime seconds, then is off.
		public void StopSmoothly(float fadeTime)
		{
			isFading = true;
			fadeLeft = fadeTime;
		}

		void Update()
		{
			if (!isFading) return;
			fadeLeft -= Time.deltaTime;
			if (fadeLeft <= 0) Deactivate();
		}
	}
}
