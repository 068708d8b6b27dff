/*
 * Static helpers that change one coordinate of a Transform's world position, local position or
 * local Euler angles.
 */
using UnityEngine;

namespace Game.XH
{
    /// <summary>
    /// Transform shorthand.
    /// </summary>
    public static class XHTransform
    {
        public static void SetX(Transform t, float x)
        {
            // Vector3 is a struct, so the vector is copied out, edited and assigned back whole;
            // setting t.position.x directly is not allowed.
            Vector3 p = t.position;
            p.x = x;
            t.position = p;
        }

        public static void SetLocalX(Transform t, float x)
        {
            Vector3 p = t.localPosition;
            p.x = x;
            t.localPosition = p;
        }

        public static void SetLocalRotationZ(Transform t, float z)
        {
            // The angle is applied in degrees as given; Unity may read it back normalised, for
            // example 370 as 10.
            Vector3 e = t.localEulerAngles;
            e.z = z;
            t.localEulerAngles = e;
        }

        public static void SetObjectActive(Transform t, bool active)
        {
            // A null transform is skipped without error.
            if (t != null)
            {
                t.gameObject.SetActive(active);
            }
        }
    }
}
