using Game.Component;
using UnityEngine;

namespace Game.Main.Model
{
    /// <summary>
    /// The state of one finger from press to release; one instance per finger id, reused.
    /// </summary>
    public class TouchEventData
    {
        public int fingerId;
        // World point of the touch.
        public Vector3 curPos;
        // Screen point of the last move step.
        public Vector2 lastTouchPos;
        public bool isClickUI;
        public bool isClickSBBtn;
        public bool inSBArea;
        public bool canClrCameraMove;
        public BaseItem selectItem;

        public TouchEventData(int fingerId)
        {
            this.fingerId = fingerId;
        }

        public void Init(bool isClickUI)
        {
            this.isClickUI = isClickUI;
            isClickSBBtn = false;
            inSBArea = false;
            canClrCameraMove = false;
            selectItem = null;
        }
    }
}
