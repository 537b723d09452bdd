// Stand-ins for the Realistic Car Controller vehicle asset and the Standard Assets DepthOfField image effect:
// plain stand-ins with no physics or rendering, holding the values the game's scripts set and read.
using UnityEngine;
using UnityEngine.UI;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool canControl, useAccelerometerForSteer, engineRunning;
	public float engineTorque, maxspeed;

	public void KillOrStartEngine () { engineRunning = !engineRunning; }
}

public class RCCCamManager : MonoBehaviour {
	public Transform target;
}

public class RCCCarCamera : MonoBehaviour {
	public Transform playerCar;
	public float distance = 6;
}

public class RCCUIDashboardDisplay : MonoBehaviour {
	public Image nitroBar;
}

public class RCCCarCameraConfig : MonoBehaviour {
	public static bool isNitroActive;
}

namespace UnityStandardAssets.ImageEffects {
	public class DepthOfField : MonoBehaviour {
		public float focalLength = 10;
	}
}
