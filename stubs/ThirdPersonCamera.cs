// Stand-in for the outside cover-shooter asset's camera: only the crosshair switch that the game sets.
using UnityEngine;

namespace CoverShooter
{
    public class ThirdPersonCamera : MonoBehaviour
    {
        public bool IsCrosshairEnabled = true;
    }
}
