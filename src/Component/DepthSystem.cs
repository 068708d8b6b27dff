using Game.Const;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Component
{
	/// <summary>
	/// A z-order node: a layer root or an item, with child nodes in four slots. Sort on a root lays
	/// the trees out back to front (Back, Behind, the node itself, Ahead, Front; in a slot the later
	/// node is nearer): items directly under the root are ZAxisConst.ITEM_GAP apart, the nodes of
	/// one item's tree ITEM_INSIDE_GAP apart. Smaller z is nearer the camera.
	/// </summary>
	public class DepthSystem
	{
		public Transform root;
		public DepthSystem parent;
		public DepthType depthType;
		private List<DepthSystem>[] slots = { new List<DepthSystem>(), new List<DepthSystem>(), new List<DepthSystem>(), new List<DepthSystem>() };
		private float z;

		public DepthSystem(Transform root)
		{
			this.root = root;
		}

		/// <summary>
		/// Moves the node here (out of any former parent) as the nearest one of its slot.
		/// </summary>
		public void Add(DepthSystem node, DepthType type)
		{
			node.Remove();
			node.parent = this;
			node.depthType = type;
			slots[(int)type].Add(node);
		}

		public void Remove()
		{
			if (parent != null)
			{
				parent.slots[(int)depthType].Remove(this);
				parent = null;
			}
		}

		public void Clear()
		{
			for (int i = 0; i < slots.Length; i++)
			{
				for (int j = 0; j < slots[i].Count; j++)
				{
					slots[i][j].parent = null;
				}
				slots[i].Clear();
			}
		}

		public DepthSystem GetRoot()
		{
			DepthSystem node = this;
			while (node.parent != null)
			{
				node = node.parent;
			}
			return node;
		}

		/// <summary>
		/// Re-lays out every tree under this node, which must be a layer root.
		/// </summary>
		public void Sort()
		{
			if (root == null)
			{
				return;
			}
			float itemZ = root.position.z;
			List<DepthSystem> list = new List<DepthSystem>();
			for (int s = 3; s >= 0; s--)
			{
				for (int i = 0; i < slots[s].Count; i++)
				{
					itemZ -= ZAxisConst.ITEM_GAP;
					list.Clear();
					slots[s][i].Flatten(list);
					for (int k = 0; k < list.Count; k++)
					{
						list[k].z = itemZ - k * ZAxisConst.ITEM_INSIDE_GAP;
					}
					slots[s][i].ApplyZ();
				}
			}
		}

		private void Flatten(List<DepthSystem> list)
		{
			for (int s = 3; s >= 0; s--)
			{
				if (s == 1)
				{
					list.Add(this);
				}
				for (int i = 0; i < slots[s].Count; i++)
				{
					slots[s][i].Flatten(list);
				}
			}
		}

		// Parents first, since moving a parent moves its children.
		private void ApplyZ()
		{
			if (root != null)
			{
				Vector3 p = root.position;
				root.position = new Vector3(p.x, p.y, z);
			}
			for (int s = 0; s < slots.Length; s++)
			{
				for (int i = 0; i < slots[s].Count; i++)
				{
					slots[s][i].ApplyZ();
				}
			}
		}
	}
}
