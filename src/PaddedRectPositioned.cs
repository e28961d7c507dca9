/*
 * Moves this padded rect so its edges meet the facing edges of neighbouring rects. When locked on
 * both sides it can also stretch to fill the gap between them.
 */
using UnityEngine;

public class PaddedRectPositioned : PaddedRect {
	public PaddedRect leftLock;
	public PaddedRect rightLock;
	public PaddedRect topLock;
	public PaddedRect bottomLock;

	public bool scaleToFitHeight;
	public bool scaleToFitWidth;

	public override void UpdatePosition() {
		Vector3 v = transform.position;

		if (leftLock != null && rightLock != null) {
			if (scaleToFitWidth) width = Mathf.Abs (rightLock.left.x - leftLock.right.x);
			// With both locks set, the two shifts needed to meet each side are averaged, which
			// centres the rect in the gap. For example, a left shift of 2 and a right shift of 0
			// move it by 1.
			v += (new Vector3 (leftLock.right.x - left.x, 0f, 0f) + new Vector3 (rightLock.left.x - right.x, 0f, 0f)) * 0.5f;
		} else {
			if (leftLock != null) v += new Vector3 (leftLock.right.x - left.x, 0f, 0f);
			if (rightLock != null) v += new Vector3 (rightLock.left.x - right.x, 0f, 0f);
		}

		if (topLock != null && bottomLock != null) {
			if (scaleToFitHeight) height = Mathf.Abs (topLock.bottom.y - bottomLock.top.y);
			// Same averaging on the vertical axis. Top aligns to the lock's bottom edge, and
			// bottom aligns to the lock's top edge.
			v += (new Vector3 (0f, topLock.bottom.y - top.y, 0f) + new Vector3 (0f, bottomLock.top.y - bottom.y, 0f)) * 0.5f;
		} else {
			if (topLock != null) v += new Vector3 (0f, topLock.bottom.y - top.y, 0f);
			if (bottomLock != null) v += new Vector3 (0f, bottomLock.top.y - bottom.y, 0f);
		}
		
		transform.position = v;
	}
}
