using UnityEngine;

namespace BasicScript.Component
{
    /// <summary>
    /// Pressed-button feedback: the button takes the zoom-in scale while pressed and its normal
    /// scale again on release.
    /// </summary>
    public class ButtonObject : MonoBehaviour
    {
        private Vector3 zoomInScale = Vector3.one;
        private Vector3 normalScale = Vector3.one;

        public void InitParams(float zoomInX, float zoomInY, float normalX, float normalY)
        {
            zoomInScale = new Vector3(zoomInX, zoomInY, 1f);
            normalScale = new Vector3(normalX, normalY, 1f);
        }

        public void ZoomIn()
        {
            transform.localScale = zoomInScale;
        }

        public void ZoomOut()
        {
            transform.localScale = normalScale;
        }
    }
}
