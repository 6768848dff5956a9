/*
 * Stand-in for the CALRIRO gradient background, a renderer of the camera's backdrop: there is
 * nothing to draw here, so Reset, which the game calls at start and at each next level, draws
 * nothing.
 */
using UnityEngine;

namespace CALRIRO
{
    public class GradientBackground : MonoBehaviour
    {
        public void Reset()
        {
        }
    }
}
