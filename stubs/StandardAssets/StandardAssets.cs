// Stand-in for Unity's Standard Assets (UnityStandardAssets.*): the cross-platform input reader and
// the mover that rolls a rock.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxisRaw(string name) { return Input.GetAxisRaw(name); }
    }
}

namespace UnityStandardAssets.Utility
{
    /// <summary>Moves its object by moveUnitsPerSecond each second.</summary>
    public class AutoMoveAndRotate : MonoBehaviour
    {
        public Vector3 moveUnitsPerSecond;

        void Update()
        {
            transform.Translate(moveUnitsPerSecond * Time.deltaTime, Space.World);
        }
    }
}
