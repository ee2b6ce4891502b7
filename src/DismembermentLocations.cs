/*
 * At Start, adds one collider per configured location to that location's bone and stores it on the
 * location, so GetCollider returns null until Start has run.
 */
using UnityEngine;
using System;

public class DismembermentLocations : MonoBehaviour {

	[Serializable]
	public class Location {
		public string name;
		public Transform bone;
		public Vector3 size;
		public Vector3 offset;
		public bool useBox;

		public SkinnedMeshRenderer bodyRenderer;
		public GameObject cutoffPrefab;

		Collider collider;
		public Collider GetCollider() { return collider; }
		public void SetCollider(Collider value) { collider = value; }
	}

	public Location[] locations;

	// Use this for initialization
	void Start () {
		foreach (Location loc in locations) {
			Collider coll = null;
			if (loc.useBox) {
				BoxCollider box = loc.bone.gameObject.AddComponent<BoxCollider>();
				box.center = loc.offset;
				box.size = loc.size;
				coll = box;
			} else {
				SphereCollider sphere = loc.bone.gameObject.AddComponent<SphereCollider>();
				sphere.center = loc.offset;
				// Sphere mode uses only size.x as the radius, so size (0.2, 1, 1) gives radius
				// 0.2.
				sphere.radius = loc.size.x;
				coll = sphere;
			}
            loc.SetCollider(coll);
		}
	}
}
