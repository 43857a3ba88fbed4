// Stand-in of the ex2D sprite library: exPlane, the sized and anchored plane every ex2D sprite is drawn on.
using System;
using UnityEngine;

public class exPlane : MonoBehaviour
{
	public enum Anchor
	{
		TopLeft, TopCenter, TopRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		BottomLeft, BottomCenter, BottomRight,
	}

	// what Commit must bring up to date (exSpriteTile reads ApplySize | ApplyVertices as 3)
	[Flags]
	public enum UpdateFlags
	{
		None = 0,
		ApplySize = 1,
		ApplyVertices = 2,
	}

	[SerializeField] protected float width_ = 1f;
	[SerializeField] protected float height_ = 1f;
	[SerializeField] protected Anchor anchor_ = Anchor.MiddleCenter;
	[SerializeField] protected Vector2 offset_ = Vector2.zero;

	public UpdateFlags updateFlags = UpdateFlags.None;

	protected MeshFilter meshFilter_;

	public MeshFilter meshFilter
	{
		get {
			if (meshFilter_ == null) {
				meshFilter_ = GetComponent<MeshFilter>();
			}
			return meshFilter_;
		}
	}

	public virtual float width
	{
		get { return width_; }
		set {
			if (width_ != value) {
				width_ = value;
				updateFlags |= UpdateFlags.ApplySize | UpdateFlags.ApplyVertices;
			}
		}
	}

	public virtual float height
	{
		get { return height_; }
		set {
			if (height_ != value) {
				height_ = value;
				updateFlags |= UpdateFlags.ApplySize | UpdateFlags.ApplyVertices;
			}
		}
	}

	public Anchor anchor
	{
		get { return anchor_; }
		set {
			if (anchor_ != value) {
				anchor_ = value;
				updateFlags |= UpdateFlags.ApplyVertices;
			}
		}
	}

	public Vector2 offset
	{
		get { return offset_; }
		set {
			if (offset_ != value) {
				offset_ = value;
				updateFlags |= UpdateFlags.ApplyVertices;
			}
		}
	}

	// the plane's rectangle in its own space, placed by anchor and offset
	public Rect boundingRect
	{
		get {
			float w = width;
			float h = height;
			float x = -w * 0.5f;
			float y = -h * 0.5f;
			switch (anchor_) {
			case Anchor.TopLeft:      x = 0f;  y = -h; break;
			case Anchor.TopCenter:             y = -h; break;
			case Anchor.TopRight:     x = -w;  y = -h; break;
			case Anchor.MiddleLeft:   x = 0f;          break;
			case Anchor.MiddleRight:  x = -w;          break;
			case Anchor.BottomLeft:   x = 0f;  y = 0f; break;
			case Anchor.BottomCenter:          y = 0f; break;
			case Anchor.BottomRight:  x = -w;  y = 0f; break;
			}
			return new Rect(x + offset_.x, y + offset_.y, w, h);
		}
	}

	// takes the plane's mesh away, so that it shows nothing until its next Commit rebuilds it
	public virtual void Clear()
	{
		if (meshFilter != null && meshFilter.sharedMesh != null) {
			meshFilter.sharedMesh.Clear();
		}
		updateFlags |= UpdateFlags.ApplySize | UpdateFlags.ApplyVertices;
	}

	// brings the mesh up to date with what was changed; nothing is drawn, so only the flags clear
	public virtual void Commit()
	{
		updateFlags = UpdateFlags.None;
	}

	protected virtual void LateUpdate()
	{
		if (updateFlags != UpdateFlags.None) {
			Commit();
		}
	}
}
