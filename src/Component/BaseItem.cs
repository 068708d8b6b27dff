using Game.Const;
using Game.Main.Model;
using Game.Main.View;
using Game.Core;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Component
{
	/// <summary>
	/// A scene item: its config and archive data, the "Model" visual root, the main collider (a
	/// direct child on layer 9) and the platform collider (layer 10), the items attached to it and
	/// its z-order node.
	/// </summary>
	public class BaseItem : MonoBehaviour
	{
		/// <summary>
		/// How an item hangs on its parent; the numbers are the attach codes of the prefabs' child
		/// names "id,slot,attach".
		/// </summary>
		public enum AttachType
		{
			Place,
			Sit,
			LieLeftPlace
		}

		public ItemData itemData;
		public ItemArchiveData archiveData;
		public Transform model;
		public List<BaseItem> childItems = new List<BaseItem>();
		public BaseItem parentItem;
		public DepthSystem depthSystem;

		protected Collider2D coll;
		protected Collider2D platformColl;
		protected bool isDrag;
		protected AttachType attachType;
		protected List<ColliderData> itemColls = new List<ColliderData>();
		protected List<ColliderData> platformColls = new List<ColliderData>();
		protected List<ColliderData> itemCompColls = new List<ColliderData>();

		private bool isDestroyed;
		private bool childRemoved;

		public BaseItem()
		{
		}

		public virtual void Init(ItemArchiveData data)
		{
			archiveData = data;
			itemData = data.itemData;
			model = transform.Find("Model");
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (coll == null && child.gameObject.layer == LayerConst.ITEM)
				{
					coll = child.GetComponent<Collider2D>();
				}
				else if (platformColl == null && child.gameObject.layer == LayerConst.PLATFORM)
				{
					platformColl = child.GetComponent<Collider2D>();
				}
			}
			depthSystem = new DepthSystem(transform);
		}

		/// <summary>
		/// A new record with the config's defaults. With isInit the caller sets index and mapId (an
		/// authored item); otherwise the item is spawned now and belongs to the current map.
		/// </summary>
		public static ItemArchiveData CreateBasicData(ItemData data, int layer, float x, float y, bool isInit)
		{
			ItemArchiveData archive = new ItemArchiveData();
			archive.itemData = data;
			archive.layer = layer;
			archive.x = x;
			archive.y = y;
			if (!isInit && layer != 9)
			{
				archive.mapId = Singleton<Scene>.Instance.GetMapId();
			}
			archive.state = data.state;
			archive.topsId = data.topsId;
			archive.bodyId = data.bodyId;
			archive.headId = data.headId;
			archive.browId = data.browId;
			archive.eyeId = data.eyeId;
			archive.noseId = data.noseId;
			archive.mouthId = data.mouthId;
			archive.featureId = data.featureId;
			archive.bodyColor = data.bodyColor;
			return archive;
		}

		/// <summary>
		/// Rebuilds a record from ItemArchiveData.PackData's keys; missing keys keep the defaults.
		/// </summary>
		public static ItemArchiveData UnpackData(JSONObject obj, ItemData data)
		{
			ItemArchiveData archive = CreateBasicData(data, 0, 0f, 0f, true);
			archive.UnpackData(obj);
			return archive;
		}

		/// <summary>
		/// Copies the live position and children into archiveData, then writes its keys.
		/// </summary>
		public virtual void PackData(JSONObject obj)
		{
			archiveData.x = transform.position.x;
			archiveData.y = transform.position.y;
			if (parentItem != null)
			{
				archiveData.localX = transform.localPosition.x;
				archiveData.localY = transform.localPosition.y;
			}
			archiveData.frontNodes = GetChildNodes(DepthType.Front);
			archiveData.aheadNodes = GetChildNodes(DepthType.Ahead);
			archiveData.behindNodes = GetChildNodes(DepthType.Behind);
			archiveData.backNodes = GetChildNodes(DepthType.Back);
			archiveData.PackData(obj);
		}

		private List<ChildNodeData> GetChildNodes(DepthType type)
		{
			List<ChildNodeData> nodes = null;
			for (int i = 0; i < childItems.Count; i++)
			{
				BaseItem child = childItems[i];
				if (child != null && !child.isDestroyed && child.depthSystem.depthType == type)
				{
					if (nodes == null)
					{
						nodes = new List<ChildNodeData>();
					}
					nodes.Add(new ChildNodeData(child.archiveData.index, (int)child.attachType));
				}
			}
			return nodes;
		}

		// Runs once all items exist and the children are attached: the angle for how it hangs.
		public virtual void ResetState()
		{
			SetAngle(CalculateAngle());
		}

		private void SetAngle(float angle)
		{
			transform.localEulerAngles = new Vector3(0f, 0f, angle);
		}

		protected virtual void LateUpdate()
		{
			if (childRemoved)
			{
				childRemoved = false;
				childItems.RemoveAll(c => c == null || c.isDestroyed);
			}
		}

		protected virtual void OnTriggerEnter2D(Collider2D collision)
		{
		}

		protected virtual void OnTriggerExit2D(Collider2D collision)
		{
		}

		protected virtual void OnItemCompTriggerEnter(ColliderData collData)
		{
		}

		protected virtual void OnItemCompTriggerExit(ColliderData collData)
		{
		}

		public virtual void TouchDown(TouchEventData touchEventData)
		{
		}

		public virtual void TouchMove(TouchEventData touchEventData)
		{
		}

		public virtual void TouchUp(TouchEventData touchEventData)
		{
		}

		public virtual void TouchUpOnSameItem(TouchEventData touchEventData)
		{
		}

		public virtual void QuicklyTouch(TouchEventData touchEventData)
		{
		}

		// Resolves the contacts after a drop.
		protected virtual void CheckColls()
		{
		}

		/// <summary>
		/// Hangs item on this one: parent link, child list, transform parent (world position kept),
		/// z-order slot, and this item's layer and map (a vehicle may put its own zone). With
		/// updatePosition the item also takes the angle of its attach type.
		/// </summary>
		public virtual bool AttachItem(BaseItem item, DepthType depthType, AttachType attachType, bool updatePosition)
		{
			if (item == null)
			{
				return false;
			}
			// Not on itself or on one of its own children.
			for (BaseItem p = this; p != null; p = p.parentItem)
			{
				if (p == item)
				{
					return false;
				}
			}
			if (item.parentItem != null)
			{
				item.parentItem.childItems.Remove(item);
			}
			item.parentItem = this;
			item.attachType = attachType;
			childItems.Add(item);
			item.transform.SetParent(transform);
			depthSystem.Add(item.depthSystem, depthType);
			SetChildItemLayer(item, archiveData.layer, archiveData.mapId);
			if (updatePosition)
			{
				item.SetAngle(item.CalculateAngle());
			}
			depthSystem.GetRoot().Sort();
			return true;
		}

		public virtual bool CanAttatchItem()
		{
			return itemData.canPlaceTypes != null && itemData.canPlaceTypes.Length > 0;
		}

		public virtual bool CanPlaceItem(BaseItem item)
		{
			return CanAttatchItem() && System.Array.IndexOf(itemData.canPlaceTypes, item.itemData.placeType) >= 0;
		}

		protected virtual bool CanPlaceOnPlatform(BaseItem item)
		{
			return CanPlaceItem(item);
		}

		public virtual bool CanLie()
		{
			return itemData.lieType != 0;
		}

		public bool CanSit()
		{
			return itemData.canSit;
		}

		public bool CanTouch()
		{
			return itemData.canTouch;
		}

		protected virtual int CalculateAngle()
		{
			return itemData.normalAngle;
		}

		// The sit anchor; the model root until sit points are placed.
		public Transform GetSitPoint()
		{
			return model != null ? model : transform;
		}

		public Collider2D GetPlatform()
		{
			return platformColl;
		}

		/// <summary>
		/// A free place point on the platform near pos; none is searched yet, so result is false.
		/// </summary>
		protected PlacePointData CheckPlatform(Vector3 pos, int n, Collider2D platform, bool a = false, bool b = false, float angle = 0f)
		{
			PlacePointData data = new PlacePointData();
			data.position = pos;
			return data;
		}

		/// <summary>
		/// On a floor opened from its prefab: hangs this item on the first platform under its
		/// position that takes it.
		/// </summary>
		public void PutBackPlatform()
		{
			RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, Vector2.zero, 15, 1 << LayerConst.PLATFORM);
			for (int i = 0; i < hits.Length; i++)
			{
				BaseItem item = hits[i].collider.transform.parent.GetComponent<BaseItem>();
				if (item != null && item.archiveData.layer == archiveData.layer && item.CanPlaceItem(this)
					&& item.AttachItem(this, DepthType.Ahead, AttachType.Place, true))
				{
					return;
				}
			}
		}

		public void DropDown(Vector3 target)
		{
		}

		protected void FreeFall(Vector3 from, Vector3 to)
		{
		}

		protected void SetArchiveDataPosition(Vector3 pos)
		{
			archiveData.x = pos.x;
			archiveData.y = pos.y;
		}

		protected void MoveToLocalPosition(Vector3 localPos)
		{
			SetLocalPosition(localPos.x, localPos.y);
		}

		// World x/y; z belongs to the depth system.
		public void SetPosition(float x, float y)
		{
			transform.position = new Vector3(x, y, transform.position.z);
			archiveData.x = x;
			archiveData.y = y;
		}

		public void SetLocalPosition(float x, float y)
		{
			transform.localPosition = new Vector3(x, y, transform.localPosition.z);
			archiveData.localX = x;
			archiveData.localY = y;
		}

		public void SetLocalScale(Vector3 scale)
		{
			transform.localScale = scale;
		}

		public void SetLayer(int layer, int mapId)
		{
			archiveData.layer = layer;
			archiveData.mapId = mapId;
			for (int i = 0; i < childItems.Count; i++)
			{
				if (childItems[i] != null && !childItems[i].isDestroyed)
				{
					SetChildItemLayer(childItems[i], layer, mapId);
				}
			}
		}

		protected virtual void SetChildItemLayer(BaseItem item, int layer, int mapId)
		{
			item.SetLayer(layer, mapId);
		}

		protected void AddCreateItem(BaseItem item)
		{
			archiveData.createIndexs.Add(item.archiveData.index);
			item.archiveData.createParentIndex = archiveData.index;
		}

		public virtual void RemoveCreateItem(BaseItem item)
		{
			archiveData.createIndexs.Remove(item.archiveData.index);
			if (item.archiveData.createParentIndex == archiveData.index)
			{
				item.archiveData.createParentIndex = 0;
			}
		}

		// True when a character (script type 1) holds or wears this item, at any depth.
		public bool ParentIsCharacter()
		{
			for (BaseItem p = parentItem; p != null; p = p.parentItem)
			{
				if (p.itemData.scriptType == ItemScriptTypeConst.CHARACTER)
				{
					return true;
				}
			}
			return false;
		}

		// Runs before the item is packed for a save: a boxed item that may not leave its floor keeps
		// the floor's id, so it comes back out there.
		public void CheckCanPutOtherScene()
		{
			if (itemData.dontPutOtherScene && archiveData.layer == 9 && archiveData.mapId == 0)
			{
				archiveData.mapId = Singleton<Scene>.Instance.GetMapId();
			}
		}

		public void SetAllCollidersEnabled(bool val)
		{
			SetColliderEnabled(val);
			SetPlatformColliderEnable(val);
		}

		protected void SetColliderEnabled(bool val)
		{
			if (coll != null)
			{
				coll.enabled = val;
			}
		}

		protected void SetPlatformColliderEnable(bool val)
		{
			if (platformColl != null)
			{
				platformColl.enabled = val;
			}
		}

		protected void SetChildsColliderEnabled(bool val)
		{
			for (int i = 0; i < childItems.Count; i++)
			{
				if (childItems[i] != null)
				{
					childItems[i].SetAllCollidersEnabled(val);
				}
			}
		}

		protected void PlayDragSound()
		{
		}

		protected void StopDragSound()
		{
		}

		/// <summary>
		/// Scene.RemoveItem walks the parent's childItems forwards while removing children, so the
		/// entry is not taken out here: the parent drops it in its next LateUpdate.
		/// </summary>
		public void DestroySelf()
		{
			if (isDestroyed)
			{
				return;
			}
			isDestroyed = true;
			if (parentItem != null)
			{
				parentItem.childRemoved = true;
				parentItem = null;
			}
			if (depthSystem != null)
			{
				depthSystem.Remove();
			}
			Destroy(gameObject);
		}
	}
}
