/*
 * Stand-in for cakeslice.CustomOutline: outlines its object's renderer in one of the outline
 * colours while enabled (drawing is the renderer's; here only the state is kept).
 */
using UnityEngine;

namespace cakeslice
{
    public class CustomOutline : MonoBehaviour
    {
        public const int OFF = -1;
        public const int REMOVABLE = 0;
        public const int NOT_REMOVABLE = 1;

        public int color;
    }
}
