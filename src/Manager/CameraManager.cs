/*
 * Keeps the main camera's x inside a range worked out from the screen's world width and a right
 * border. SetBorder must run first: until then both limits are 0 and every position clamps to 0.
 * Each move tells Scene how far along that range the camera is, from 0 to 1.
 */
using Game.Core;
using Game.Main.View;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// The floor's camera: it scrolls along x between the map's left edge (0) and its border.
    /// </summary>
    public class CameraManager : Singleton<CameraManager>
    {
        /// <summary>
        /// Taken from Camera.main at construction, so a main camera must exist before Instance is
        /// first used.
        /// </summary>
        public Camera camera;
        public Transform cameraTrans;
        /// <summary>
        /// World width of the screen, and world units per screen pixel.
        /// </summary>
        public float wSize;
        public float pixelWSize;

        private float minX;
        private float maxX;

        public CameraManager()
        {
            camera = Camera.main;
            cameraTrans = camera.transform;
        }

        public void SetBorder(float rightBorderX)
        {
            float hSize = camera.orthographicSize * 2;
            wSize = hSize * Screen.width / Screen.height;
            pixelWSize = wSize / Screen.width;
            // Example: orthographicSize 5 on 1280x720 gives hSize 10, wSize 17.78, pixelWSize
            // 0.0139 and minX 8.89, which puts the left screen edge at world x 0.
            minX = wSize / 2;
            // With a border of 30, maxX is 21.11; a border of 10 would give 1.11, so Max keeps it
            // at 8.89 and the camera stays fixed.
            maxX = Mathf.Max(minX, rightBorderX - wSize / 2);
        }

        public void ResetPosition()
        {
            SetPositionX(minX);
        }

        public float CalculateX(float x)
        {
            return Mathf.Clamp(x, minX, maxX);
        }

        public void SetPositionX(float x)
        {
            Vector3 pos = cameraTrans.position;
            pos.x = CalculateX(x);
            cameraTrans.position = pos;
            // Guards the division when the map fits the screen; with the limits above, x 15 gives
            // (15 - 8.89) / 12.22 = 0.5.
            float percent = maxX > minX ? (pos.x - minX) / (maxX - minX) : 0;
            Singleton<Scene>.Instance.OnCameraChange(percent);
        }

        public Vector3 GetPosition()
        {
            return cameraTrans.position;
        }
    }
}
