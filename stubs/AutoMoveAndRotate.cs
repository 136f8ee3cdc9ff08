// Stand-in for the outside standard-assets mover: while move is set, its transform moves by Speed per second.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class AutoMoveAndRotate : MonoBehaviour
    {
        public bool move;
        public Vector3 Speed;

        void Update()
        {
            if (move) transform.position += Speed * Time.deltaTime;
        }
    }
}
