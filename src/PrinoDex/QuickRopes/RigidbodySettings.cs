using System;
using UnityEngine;

namespace PrinoDex.QuickRopes
{
	/// <summary>
	/// Min and Range only clamp values in the inspector, not values set from code. A default struct
	/// has mass 0 and solverCount 0, both outside these ranges, so new instances need every field
	/// set explicitly.
	/// </summary>
	[Serializable]
	public struct RigidbodySettings
	{
		///<summary>
		///Gets or sets the mass.
		///</summary>
		///<value>
		///The mass.
		///</value>
		[Min(0.001f)] public float mass;

		///<summary>
		///Gets or sets the drag.
		///</summary>
		///<value>
		///The drag.
		///</value>
		[Min(0f)] public float drag;

		///<summary>
		///Gets or sets the drag angular.
		///</summary>
		///<value>
		///The drag angular.
		///</value>
		[Min(0f)] public float angularDrag;

		///<summary>
		///Gets or sets a value indicating whether use gravity.
		///</summary>
		///<value>
		///Use gravity?
		///</value>
		public bool useGravity;

		///<summary>
		///Gets or sets a value indicating whether is kinematic.
		///</summary>
		///<value>
		///If true, it will not be affected by physics.
		///</value>
		public bool isKinematic;

		///<summary>
		///Gets or sets the interpolate.
		///</summary>
		///<value>
		///The interpolate.
		///</value>

		public RigidbodyInterpolation interpolate;

		///<summary>
		///Gets or sets the setCollisionDetection.
		///</summary>
		///<value>
		///The setCollisionDetection.
		///</value>
		public CollisionDetectionMode collisionDetection;

		///<summary>
		///Gets or sets the constraints.
		///</summary>
		///<value>
		///The constraints.
		///</value>
		[SerializeField] public RigidbodyConstraints constraints;

		///<summary>
		///Gets or sets the Rigidbody virtual engine solver count.
		///</summary>
		///<value>
		///The Rigidbody virtual engine solver count
		///</value>
		[Range(6, 100)] public int solverCount;
	}
}
