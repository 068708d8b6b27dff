using Game.Component;
using Game.Core;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Main.View
{
    /// <summary>
    /// The storage box at the screen edge: its items (archive layer 9), scroll and open/close state.
    /// </summary>
    public class StorageBox : EventObject
    {
        public Transform storageBox;
        // Parent of the box items.
        public Transform itemTrans;
        // Open offset along x: 0 closed, 2 open.
        public float difValX;
        private float screenWidth;
        private float boxY;
        private List<BaseItem> items = new List<BaseItem>();

        public StorageBox()
        {
        }

        // Loads the box prefab and fires LoadEvent.LOAD_COMPLETE once the fields are set.
        public override void Init()
        {
        }

        public void SetScreenWidth(float width)
        {
            screenWidth = width;
        }

        public void IsLock(bool val)
        {
        }

        public void IsOpen(bool val)
        {
        }

        public void UpdateStorageBoxItemPosition(bool immediately, BaseItem item)
        {
        }

        public void InitStorageBoxItems()
        {
        }

        public void AddItem(BaseItem item)
        {
            if (!items.Contains(item))
            {
                items.Add(item);
            }
        }

        // Tolerates an item that is not in the box.
        public void RemoveItem(BaseItem item, bool update)
        {
            items.Remove(item);
        }

        public void LatedUpdate()
        {
        }

        public float GetBoxY()
        {
            return boxY;
        }

        public void SetBoxY(float y)
        {
            boxY = y;
        }

        // The scroll target clamped to the box's range (no range is known yet).
        public float CalBoxMoveY(float targetY)
        {
            return targetY;
        }

        // Where the scroll comes to rest after a release.
        public float CalBoxStaticY(float targetY)
        {
            return targetY;
        }

        public void SetPositionX(float cameraX)
        {
        }

        public void SetFloorColliderEnabled(bool val)
        {
        }

        public void SetFloorVisible(bool val)
        {
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}
