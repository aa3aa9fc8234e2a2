/*
 * Casts a ray from the main camera through a screen point, which is the mouse position by default,
 * and returns components of type T found on the colliders it hits. The shorter overloads fill in
 * defaults and forward to the four-argument forms. The single form looks only at the nearest hit,
 * while the list form collects matches from every hit through a shared filter.
 */
using UnityEngine;

using System.Collections.Generic;

namespace RalveDex
{
	public static class Controller {

		/// <summary>
		/// Uses the current mouse position, no distance limit and mask -5.
		/// </summary>
		public static T GetPointedElement<T>() {
			return GetPointedElement<T>(Input.mousePosition, float.PositiveInfinity, -5);
		}
		public static T GetPointedElement<T>(Vector3 _ScreenPosition) {
			return GetPointedElement<T>(_ScreenPosition, float.PositiveInfinity, -5);
		}
		public static T GetPointedElement<T>(Vector3 _ScreenPosition, float _MaxDistance) {
			return GetPointedElement<T>(_ScreenPosition, _MaxDistance, -5);
		}
		public static T GetPointedElement<T>(Vector3 _ScreenPosition, float _MaxDistance, int _LayerMask) {
			Ray ray = Camera.main.ScreenPointToRay(_ScreenPosition);
			RaycastHit hit;

			// Returns default(T) when nothing is hit or when the nearest collider has no T, so a
			// farther match is never returned.
			if (Physics.Raycast(ray, out hit, _MaxDistance, _LayerMask)) {
				return hit.collider.GetComponent<T>();
			}
			return default(T);
		}

		public static List<T> GetPointedElements<T>() {
			return GetPointedElements<T>(Input.mousePosition, float.PositiveInfinity, -5);
		}
		public static List<T> GetPointedElements<T>(Vector3 _ScreenPosition) {
			return GetPointedElements<T>(_ScreenPosition, float.PositiveInfinity, -5);
		}
		public static List<T> GetPointedElements<T>(Vector3 _ScreenPosition, float _MaxDistance) {
			return GetPointedElements<T>(_ScreenPosition, _MaxDistance, -5);
		}
		public static List<T> GetPointedElements<T>(Vector3 _ScreenPosition, float _MaxDistance, int _LayerMask) {
			Ray ray = Camera.main.ScreenPointToRay(_ScreenPosition);
			// Finds every collider along the ray, not just the first; the array is empty when
			// nothing is hit.
			RaycastHit[] hits = Physics.RaycastAll(ray, _MaxDistance, _LayerMask);

			return FindHitObjectsOfType<T>(hits);
		}
		/// <summary>
		/// Keeps the order of the hit array and skips colliders without a T. The result is never
		/// null, only empty.
		/// </summary>
		static List<T> FindHitObjectsOfType<T>(RaycastHit[] _RaycastHits) {
			List<T> hitObjects = new List<T>();
			for (int i = 0; i < _RaycastHits.Length; i++) {
				T obj = _RaycastHits[i].collider.GetComponent<T>();
				if (obj != null) {
					hitObjects.Add(obj);
				}
			}
			return hitObjects;
		}
	}
}
