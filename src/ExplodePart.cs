/*
 * Places a part along a straight path between two stored local poses, its initial and final
 * transform. A caller passes an offset from 0 to 1, and ApplyExplodeOffset blends position,
 * rotation and scale by it.
 */
using System;
using UnityEngine;

public sealed class ExplodePart : MonoBehaviour
{
#pragma warning disable 0649
	[SerializeField]
	private TransformParams m_finalTransform;
	[SerializeField]
	private TransformParams m_initialTransform;
#pragma warning restore 0649

	public TransformParams FinalTransform
	{
		get
		{
			return this.m_finalTransform;
		}
		set
		{
			this.m_finalTransform = value;
		}
	}

	public TransformParams InitialTransform
	{
		get
		{
			return this.m_initialTransform;
		}
		set
		{
			this.m_initialTransform = value;
		}
	}

	/// <summary>
	/// Out-of-range offsets are clamped first, so 1.5 acts as 1 and -0.2 as 0. Position and scale
	/// are blended linearly and rotation with Slerp. Both transform params must be assigned,
	/// because their fields are read with no null check.
	/// </summary>
	public void ApplyExplodeOffset(float offset)
	{
		var trans = this.transform;
		offset = Mathf.Clamp01 (offset);
		trans.localPosition = Vector3.Lerp (this.InitialTransform.Position, this.FinalTransform.Position, offset);
		trans.localRotation = Quaternion.Slerp (this.InitialTransform.Rotation, this.FinalTransform.Rotation, offset);
		trans.localScale = Vector3.Lerp (this.InitialTransform.Scale, this.FinalTransform.Scale, offset);
	}

	/// <summary>
	/// Trasform paramters
	/// </summary>
	[Serializable]
	public class TransformParams
	{
		/// <summary>
		/// Local position
		/// </summary>
		public Vector3 Position;
		/// <summary>
		/// Local rotaiton
		/// </summary>
		public Quaternion Rotation;
		/// <summary>
		/// Local scale
		/// </summary>
		public Vector3 Scale;
	}
}
