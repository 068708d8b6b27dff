/*
 * Plain holder pairing a bool result with a Vector3 position, both public.
 */
using UnityEngine;

namespace Game.Component
{
	public class PlacePointData
	{
		public bool result;
		public Vector3 position;
	}
}
