using Game.Component;
using Game.Const;
using Game.Constant;
using Game.Core;
using Game.Core.Loader;
using Game.Main.Event;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Main.View
{
    /// <summary>
    /// The storage box at the right edge of the screen: its items (archive layer 9) stacked in one
    /// column that scrolls along y, the Open/Close/BtnLock buttons (layer 14) and the box area with
    /// its Floor (layer 13). The box root sits at the screen's right edge minus difValX.
    /// </summary>
    public class StorageBox : EventObject
    {
        // Column centre from the box root, top of the column, and the height of one slot.
        private const float SLOT_X = 1f;
        private const float TOP_Y = 3.2f;
        private const float SLOT_H = 1.6f;
        private const float VIEW_H = 6.4f;

        public Transform storageBox;
        // Parent of the box items.
        public Transform itemTrans;
        // Open offset along x: 0 closed, 2 open.
        public float difValX;
        private float screenWidth;
        private float cameraX;
        private float boxY;
        private bool isMoving;
        private BaseItem fixedItem;
        private Transform open;
        private Transform close;
        private Transform btnLock;
        private Transform floor;
        private List<BaseItem> items = new List<BaseItem>();

        public StorageBox()
        {
        }

        // Loads the box prefab and fires LoadEvent.LOAD_COMPLETE once the fields are set.
        public override void Init()
        {
            ResourceLoader loader = new ResourceLoader("prefabs/map/storagebox", "StorageBox.prefab", false);
            loader.Bind(LoadEvent.LOAD_COMPLETE, OnLoadComplete);
            loader.Load();
        }

        private void OnLoadComplete(BaseEvent evt)
        {
            ResourceLoader loader = evt.sender as ResourceLoader;
            storageBox = Object.Instantiate(loader.resource as GameObject).transform;
            storageBox.name = "StorageBox";
            storageBox.position = new Vector3(0f, 0f, ZAxisConst.STORAGE_BOX_Z);
            itemTrans = storageBox.Find("Item");
            open = storageBox.Find("Open");
            close = storageBox.Find("Close");
            btnLock = storageBox.Find("BtnLock");
            floor = storageBox.Find("Floor");
            loader.Destroy();
            Fire(new BaseEvent(LoadEvent.LOAD_COMPLETE));
        }

        public void SetScreenWidth(float width)
        {
            screenWidth = width;
            SetPositionX(cameraX);
        }

        public void IsLock(bool val)
        {
            btnLock.gameObject.SetActive(val);
        }

        public void IsOpen(bool val)
        {
            open.gameObject.SetActive(!val);
            close.gameObject.SetActive(val);
        }

        /// <summary>
        /// Lays the items out in their slots, at once or over the next frames; item, if given, is
        /// left where it is (one being dragged).
        /// </summary>
        public void UpdateStorageBoxItemPosition(bool immediately, BaseItem item)
        {
            fixedItem = item;
            isMoving = !immediately || MoveItems(1f);
        }

        // Collects the layer-9 items under itemTrans once every item exists, top first by their
        // saved y, so each comes back to the slot it was saved in.
        public void InitStorageBoxItems()
        {
            items.Clear();
            for (int i = 0; i < itemTrans.childCount; i++)
            {
                BaseItem item = itemTrans.GetChild(i).GetComponent<BaseItem>();
                if (item != null && item.archiveData.layer == (int)ItemLayerType.GROUND_BIG)
                {
                    int j = items.Count;
                    while (j > 0 && items[j - 1].archiveData.y < item.archiveData.y)
                    {
                        j--;
                    }
                    items.Insert(j, item);
                }
            }
            UpdateStorageBoxItemPosition(true, null);
        }

        public void AddItem(BaseItem item)
        {
            if (!items.Contains(item))
            {
                items.Add(item);
            }
            UpdateStorageBoxItemPosition(false, null);
        }

        // Tolerates an item that is not in the box.
        public void RemoveItem(BaseItem item, bool update)
        {
            if (items.Remove(item) && update)
            {
                UpdateStorageBoxItemPosition(false, null);
            }
        }

        public void LatedUpdate()
        {
            if (isMoving)
            {
                isMoving = MoveItems(Time.deltaTime * 10f);
            }
        }

        // Moves each item the fraction t of the way to its slot; true while any is not there yet.
        private bool MoveItems(float t)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i] == null)
                {
                    items.RemoveAt(i);
                }
            }
            bool moving = false;
            for (int i = 0; i < items.Count; i++)
            {
                BaseItem item = items[i];
                if (item == fixedItem || item.parentItem != null)
                {
                    continue;
                }
                Vector3 pos = item.transform.localPosition;
                Vector2 slot = new Vector2(SLOT_X, TOP_Y - (i + 1) * SLOT_H);
                Vector2 next = Vector2.Distance(pos, slot) < 0.01f ? slot : Vector2.Lerp(pos, slot, t);
                item.SetLocalPosition(next.x, next.y);
                moving |= next != slot;
            }
            return moving;
        }

        public float GetBoxY()
        {
            return boxY;
        }

        public void SetBoxY(float y)
        {
            boxY = y;
            itemTrans.localPosition = new Vector3(0f, y, 0f);
        }

        // The scroll target kept within the column, give or take one unit of stretch.
        public float CalBoxMoveY(float targetY)
        {
            return Mathf.Clamp(targetY, -1f, GetMaxY() + 1f);
        }

        // Where the scroll comes to rest after a release.
        public float CalBoxStaticY(float targetY)
        {
            return Mathf.Clamp(targetY, 0f, GetMaxY());
        }

        private float GetMaxY()
        {
            return Mathf.Max(0f, items.Count * SLOT_H - VIEW_H);
        }

        public void SetPositionX(float cameraX)
        {
            this.cameraX = cameraX;
            if (storageBox != null)
            {
                storageBox.position = new Vector3(cameraX + screenWidth / 2f - difValX, 0f, ZAxisConst.STORAGE_BOX_Z);
            }
        }

        public void SetFloorColliderEnabled(bool val)
        {
            floor.GetComponent<Collider2D>().enabled = val;
        }

        public void SetFloorVisible(bool val)
        {
            floor.GetComponent<SpriteRenderer>().enabled = val;
        }

        public void Clear()
        {
            items.Clear();
            if (storageBox != null)
            {
                Object.Destroy(storageBox.gameObject);
                storageBox = null;
            }
        }
    }
}
