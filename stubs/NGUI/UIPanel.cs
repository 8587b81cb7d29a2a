// Stand-in for NGUI's UIPanel (the UI library ships as source in a Unity project and is not here): alpha and a clip region (centred on the panel, moved by clipOffset); nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector2 clipOffset;
	public Vector2 clipSize;

	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }

	/// <summary>The clip region's corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			float x0 = clipOffset.x - clipSize.x * 0.5f, x1 = clipOffset.x + clipSize.x * 0.5f;
			float y0 = clipOffset.y - clipSize.y * 0.5f, y1 = clipOffset.y + clipSize.y * 0.5f;
			return new Vector3[] {
				transform.TransformPoint(new Vector3(x0, y0, 0f)), transform.TransformPoint(new Vector3(x0, y1, 0f)),
				transform.TransformPoint(new Vector3(x1, y1, 0f)), transform.TransformPoint(new Vector3(x1, y0, 0f)) };
		}
	}
}
