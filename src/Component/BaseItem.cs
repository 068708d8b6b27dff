using BasicScript.Component;
using Game.Const;
using Game.Constant;
using Game.Manager;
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
		private const float GRAVITY = 25f;
		private Vector3 dragOffset;
		private bool isFalling;
		private Vector3 fallFrom;
		private Vector3 fallTo;
		private float fallTime;
		private float fallTimer;
		private AudioPlayer dragAudio;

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
			if (!isInit && layer != (int)ItemLayerType.GROUND_BIG)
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
				for (int i = childItems.Count - 1; i >= 0; i--)
				{
					if (childItems[i] == null || childItems[i].isDestroyed)
					{
						childItems.RemoveAt(i);
					}
				}
			}
			if (isFalling && !isDrag)
			{
				UpdateFall(Time.deltaTime);
			}
		}

		// Contacts of this item's colliders: other items (layer 9), platforms (10) and part triggers (12).
		protected virtual void OnTriggerEnter2D(Collider2D collision)
		{
			List<ColliderData> list = GetColls(collision.gameObject.layer);
			ColliderData data = new ColliderData();
			data.coll = collision;
			if (list == itemCompColls)
			{
				data.trigger = collision.GetComponent<ItemComponentTrigger>();
				data.item = data.trigger != null ? data.trigger.owner : null;
			}
			else if (list != null && collision.transform.parent != null)
			{
				data.item = collision.transform.parent.GetComponent<BaseItem>();
			}
			if (data.item == null || data.item == this)
			{
				return;
			}
			// Two of this item's colliders may touch the same one: the callback runs on the first contact only.
			bool first = IndexOfColl(list, collision) < 0;
			list.Add(data);
			if (first && list == itemCompColls)
			{
				OnItemCompTriggerEnter(data);
			}
		}

		protected virtual void OnTriggerExit2D(Collider2D collision)
		{
			List<ColliderData> list = GetColls(collision.gameObject.layer);
			int i = list == null ? -1 : IndexOfColl(list, collision);
			if (i < 0)
			{
				return;
			}
			ColliderData data = list[i];
			list.RemoveAt(i);
			if (list == itemCompColls && IndexOfColl(list, collision) < 0)
			{
				OnItemCompTriggerExit(data);
			}
		}

		private static int IndexOfColl(List<ColliderData> list, Collider2D collision)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].coll == collision)
				{
					return i;
				}
			}
			return -1;
		}

		private List<ColliderData> GetColls(int layer)
		{
			if (layer == LayerConst.ITEM)
			{
				return itemColls;
			}
			if (layer == LayerConst.PLATFORM)
			{
				return platformColls;
			}
			if (layer == LayerConst.ITEM_COMPONENT)
			{
				return itemCompColls;
			}
			return null;
		}

		protected virtual void OnItemCompTriggerEnter(ColliderData collData)
		{
		}

		protected virtual void OnItemCompTriggerExit(ColliderData collData)
		{
		}

		/// <summary>
		/// A draggable item is picked up: off its parent, to the front of its layer, lifted to the drag z
		/// at its drag angle. A box item stays in its slot until Scene hands it to the floor.
		/// </summary>
		public virtual void TouchDown(TouchEventData touchEventData)
		{
			PlaySound(itemData.clickSound);
			if (!itemData.canDrag)
			{
				return;
			}
			isDrag = true;
			isFalling = false;
			dragOffset = transform.position - touchEventData.curPos + new Vector3(itemData.dragX, itemData.dragY);
			if (archiveData.layer == (int)ItemLayerType.GROUND_BIG)
			{
				return;
			}
			if (parentItem != null)
			{
				parentItem.childItems.Remove(this);
				parentItem = null;
				attachType = AttachType.Place;
			}
			Singleton<Scene>.Instance.AttachItemToLayer(this, archiveData.layer);
			SetAngle(itemData.dragAngle);
			TouchMove(touchEventData);
		}

		// The dragged item follows the finger.
		public virtual void TouchMove(TouchEventData touchEventData)
		{
			if (isDrag)
			{
				Vector3 p = touchEventData.curPos + dragOffset;
				transform.position = new Vector3(p.x, p.y, ZAxisConst.DRAG_ITEM);
			}
		}

		/// <summary>
		/// The drop: a character let go over the open box goes into it; anything else lands by its
		/// contacts (CheckColls).
		/// </summary>
		public virtual void TouchUp(TouchEventData touchEventData)
		{
			if (!isDrag)
			{
				return;
			}
			isDrag = false;
			RaycastHit2D hit = Physics2D.Raycast(touchEventData.curPos, Vector2.zero, 15, 1 << LayerConst.STORAGE_BOX);
			if (itemData.scriptType == ItemScriptTypeConst.CHARACTER && hit.collider != null && hit.collider.name != "Floor")
			{
				Singleton<Scene>.Instance.AttachItemToLayer(this, 9);
			}
			else
			{
				CheckColls();
			}
			SetAngle(CalculateAngle());
			depthSystem.GetRoot().Sort();
		}

		// A tap that ends on the same (not draggable) item.
		public virtual void TouchUpOnSameItem(TouchEventData touchEventData)
		{
			QuicklyTouch(touchEventData);
		}

		public virtual void QuicklyTouch(TouchEventData touchEventData)
		{
			PlaySound(itemData.quicklyClickSound);
		}

		private void PlaySound(string[] sounds)
		{
			if (sounds != null && sounds.Length > 0)
			{
				Singleton<AudioManager>.Instance.PlaySound(sounds[Random.Range(0, sounds.Length)]);
			}
		}

		/// <summary>
		/// Resolves the contacts after a drop, first taker wins: a character sits on a seat; a part
		/// trigger's owner may take the item; a platform that accepts it gets it at a free place point;
		/// an item without a platform that accepts it holds it where it is. Else it falls to the ground.
		/// </summary>
		protected virtual void CheckColls()
		{
			Vector3 pos = transform.position;
			for (int i = 0; itemData.scriptType == ItemScriptTypeConst.CHARACTER && i < itemColls.Count; i++)
			{
				BaseItem seat = itemColls[i].item;
				if (seat.CanSit() && seat.AttachItem(this, DepthType.Front, AttachType.Sit, false))
				{
					if (seat.itemData.sitType == 3)
					{
						SetArchiveDataPosition(seat.GetSitPoint().position);
						MoveToLocalPosition(Vector3.zero);
					}
					else
					{
						FreeFall(pos, seat.GetSitPoint().position);
					}
					return;
				}
			}
			for (int i = 0; i < itemCompColls.Count; i++)
			{
				if (itemCompColls[i].trigger.AttachItem(this))
				{
					return;
				}
			}
			for (int i = 0; i < platformColls.Count; i++)
			{
				BaseItem item = platformColls[i].item;
				if (item.CanPlaceOnPlatform(this))
				{
					PlacePointData point = CheckPlatform(pos, 10, item.GetPlatform());
					if (point.result && item.AttachItem(this, DepthType.Ahead, AttachType.Place, true))
					{
						FreeFall(pos, point.position);
						return;
					}
				}
			}
			for (int i = 0; i < itemColls.Count; i++)
			{
				BaseItem item = itemColls[i].item;
				if (item.GetPlatform() == null && item.CanPlaceItem(this) && item.AttachItem(this, DepthType.Ahead, AttachType.Place, true))
				{
					return;
				}
			}
			FreeFall(pos, new Vector3(pos.x, Mathf.Min(pos.y, GetGroundY(pos.y)), pos.z));
		}

		// The top of the floor's ground (Map/Ground); items let go lower stay where they are.
		private float GetGroundY(float y)
		{
			Transform ground = transform.root.Find("Ground");
			if (ground == null)
			{
				return y;
			}
			SpriteRenderer sr = ground.GetComponent<SpriteRenderer>();
			return sr != null ? sr.bounds.max.y : ground.position.y;
		}

		/// <summary>
		/// Hangs item on this one: parent link, child list, transform parent (world position kept),
		/// z-order slot, and this item's layer and map (a vehicle may put its own zone). With
		/// updatePosition the item also takes the angle of its attach type. Refused only where it would
		/// hang on itself.
		/// </summary>
		public virtual bool AttachItem(BaseItem item, DepthType depthType, AttachType attachType, bool updatePosition)
		{
			if (item == null)
			{
				return false;
			}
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
			item.isFalling = false;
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

		// Whether this item takes children at all.
		public virtual bool CanAttatchItem()
		{
			return itemData.canPlaceTypes != null && itemData.canPlaceTypes.Length > 0;
		}

		// item's place type is one this item takes, and fewer than placeAmount others are on it.
		public virtual bool CanPlaceItem(BaseItem item)
		{
			if (!CanAttatchItem() || System.Array.IndexOf(itemData.canPlaceTypes, item.itemData.placeType) < 0)
			{
				return false;
			}
			int count = 0;
			for (int i = 0; i < childItems.Count; i++)
			{
				if (childItems[i] != null && childItems[i] != item && !childItems[i].isDestroyed)
				{
					count++;
				}
			}
			return itemData.placeAmount <= 0 || count < itemData.placeAmount;
		}

		protected virtual bool CanPlaceOnPlatform(BaseItem item)
		{
			return platformColl != null && platformColl.enabled && CanPlaceItem(item);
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

		// The angle for how it hangs: parentAngles[i] on a parent of type parentAngleTyes[i], else normalAngle.
		protected virtual int CalculateAngle()
		{
			int i = parentItem == null || itemData.parentAngleTyes == null ? -1 : System.Array.IndexOf(itemData.parentAngleTyes, parentItem.itemData.type);
			return i >= 0 && i < itemData.parentAngles.Length ? itemData.parentAngles[i] : itemData.normalAngle;
		}

		// The seat's anchor: Model/SitPoint, else the model root.
		public Transform GetSitPoint()
		{
			if (model == null)
			{
				return transform;
			}
			Transform point = model.Find("SitPoint");
			return point != null ? point : model;
		}

		public Collider2D GetPlatform()
		{
			return platformColl;
		}

		/// <summary>
		/// The free place point on the platform nearest pos: n points spread along its length, at its
		/// middle height, where this item (turned by angle) fits beside the others on it (when
		/// checkItems); with center only the middle one. No free point: result false.
		/// </summary>
		protected PlacePointData CheckPlatform(Vector3 pos, int n, Collider2D platform, bool checkItems = true, bool center = false, float angle = 0f)
		{
			PlacePointData data = new PlacePointData();
			data.position = pos;
			if (platform == null || !platform.enabled)
			{
				return data;
			}
			Bounds b = platform.bounds;
			BaseItem owner = platform.transform.parent.GetComponent<BaseItem>();
			float w = 0f;
			if (coll != null)
			{
				w = Mathf.Abs(angle) % 180f == 90f ? coll.bounds.size.y : coll.bounds.size.x;
			}
			float span = Mathf.Max(0f, b.size.x - w);
			float best = float.MaxValue;
			for (int i = 0; i < n; i++)
			{
				float x = center || n < 2 ? b.center.x : b.center.x + span * (i / (n - 1f) - 0.5f);
				if (Mathf.Abs(x - pos.x) < best && !(checkItems && owner != null && owner.IsTaken(this, x, w)))
				{
					best = Mathf.Abs(x - pos.x);
					data.result = true;
					data.position = new Vector3(x, b.center.y, pos.z);
				}
			}
			return data;
		}

		// Whether a child other than item covers x, for an item w wide.
		private bool IsTaken(BaseItem item, float x, float w)
		{
			for (int i = 0; i < childItems.Count; i++)
			{
				BaseItem c = childItems[i];
				if (c != null && c != item && !c.isDestroyed && c.coll != null
					&& Mathf.Abs(c.coll.bounds.center.x - x) < (w + c.coll.bounds.size.x) / 2f)
				{
					return true;
				}
			}
			return false;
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
				if (item != null && item.archiveData.layer == archiveData.layer && item.CanPlaceOnPlatform(this)
					&& item.AttachItem(this, DepthType.Ahead, AttachType.Place, true))
				{
					return;
				}
			}
		}

		// A new item falls from where it was made to target, in front of its layer.
		public void DropDown(Vector3 target)
		{
			FreeFall(transform.position, target);
			depthSystem.GetRoot().Sort();
		}

		/// <summary>
		/// Falls from from to to (world points, kept relative to the parent) under gravity, x evenly;
		/// a target above is taken at once.
		/// </summary>
		protected void FreeFall(Vector3 from, Vector3 to)
		{
			Transform p = transform.parent;
			fallFrom = p != null ? p.InverseTransformPoint(from) : from;
			fallTo = p != null ? p.InverseTransformPoint(to) : to;
			fallTime = from.y > to.y ? Mathf.Sqrt(2f * (from.y - to.y) / GRAVITY) : 0f;
			fallTimer = 0f;
			isFalling = true;
			UpdateFall(0f);
		}

		private void UpdateFall(float dt)
		{
			fallTimer += dt;
			float t = fallTime > 0f ? Mathf.Clamp01(fallTimer / fallTime) : 1f;
			SetLocalPosition(Mathf.Lerp(fallFrom.x, fallTo.x, t), fallFrom.y + (fallTo.y - fallFrom.y) * t * t);
			if (t >= 1f)
			{
				isFalling = false;
				SetArchiveDataPosition(transform.position);
			}
		}

		protected void SetArchiveDataPosition(Vector3 pos)
		{
			archiveData.x = pos.x;
			archiveData.y = pos.y;
		}

		protected void MoveToLocalPosition(Vector3 localPos)
		{
			isFalling = false;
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
			if (itemData.dontPutOtherScene && archiveData.layer == (int)ItemLayerType.GROUND_BIG && archiveData.mapId == 0)
			{
				archiveData.mapId = Singleton<Scene>.Instance.GetMapId();
			}
		}

		// The main, platform and part colliders of this item (not those of its children).
		public void SetAllCollidersEnabled(bool val)
		{
			foreach (Collider2D c in GetComponentsInChildren<Collider2D>(true))
			{
				if (c.GetComponentInParent<BaseItem>() == this)
				{
					c.enabled = val;
				}
			}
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

		// The item's drag sound, looped, from an emitter on the item (a running device).
		protected void PlayDragSound()
		{
			string[] sounds = itemData.dragSound;
			if (sounds != null && sounds.Length > 0)
			{
				AudioManager audio = Singleton<AudioManager>.Instance;
				if (dragAudio == null)
				{
					dragAudio = audio.CreateAudioPlayer(transform, true);
				}
				audio.PlayAudio(sounds[Random.Range(0, sounds.Length)], true, dragAudio);
			}
		}

		protected void StopDragSound()
		{
			Singleton<AudioManager>.Instance.StopAudio(dragAudio);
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
