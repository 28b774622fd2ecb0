// Stand-ins for outside code the scripts use: Unity's standard image effects and cross-platform
// input, and the first-person kit's controllers. Only their `enabled` is used; they do nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class NoiseAndGrain : MonoBehaviour { }

    public class DepthOfFieldDeprecated : MonoBehaviour { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>Stand-in: PositionManager imports this namespace and uses nothing from it.</summary>
    public static class CrossPlatformInputManager { }
}

public class FPSController : MonoBehaviour { }

public class FPSInputController : MonoBehaviour { }

public class FPSInputControllerMobile : MonoBehaviour { }
