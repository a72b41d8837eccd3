// Stand-in for the Unity engine: Canvas, RectTransform, RectTransformUtility and UIVertex (namespace UnityEngine).
namespace UnityEngine
{
	// A screen-space canvas covering the whole screen.
	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }

		public int sortingOrder { get; set; }

		public Rect pixelRect
		{
			get { return new Rect(0f, 0f, Screen.width, Screen.height); }
		}
	}

	// Layout is kept as Unity stores it (anchors, pivot, anchored position, size delta); rect follows from them
	// and the parent's rect (the screen for a root). anchoredPosition is not linked to localPosition.
	public class RectTransform : Transform
	{
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchoredPosition = new Vector2(0f, 0f);
		Vector2 m_SizeDelta = new Vector2(100f, 100f);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMax { get { return m_AnchorMax; } }

		public Rect rect
		{
			get
			{
				float w, h;
				Size(out w, out h);
				return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
			}
		}

		public Vector2 offsetMin
		{
			get { return new Vector2(m_AnchoredPosition.x - m_SizeDelta.x * m_Pivot.x, m_AnchoredPosition.y - m_SizeDelta.y * m_Pivot.y); }
			set
			{
				Vector2 old = offsetMin;
				float dx = value.x - old.x, dy = value.y - old.y;
				m_SizeDelta = new Vector2(m_SizeDelta.x - dx, m_SizeDelta.y - dy);
				m_AnchoredPosition = new Vector2(m_AnchoredPosition.x + dx * (1f - m_Pivot.x), m_AnchoredPosition.y + dy * (1f - m_Pivot.y));
			}
		}

		public Vector2 offsetMax
		{
			get { return new Vector2(m_AnchoredPosition.x + m_SizeDelta.x * (1f - m_Pivot.x), m_AnchoredPosition.y + m_SizeDelta.y * (1f - m_Pivot.y)); }
			set
			{
				Vector2 old = offsetMax;
				float dx = value.x - old.x, dy = value.y - old.y;
				m_SizeDelta = new Vector2(m_SizeDelta.x + dx, m_SizeDelta.y + dy);
				m_AnchoredPosition = new Vector2(m_AnchoredPosition.x + dx * m_Pivot.x, m_AnchoredPosition.y + dy * m_Pivot.y);
			}
		}

		internal void Size(out float w, out float h)
		{
			float pw = Screen.width, ph = Screen.height;
			RectTransform p = parent as RectTransform;
			if (p != null)
				p.Size(out pw, out ph);
			w = m_SizeDelta.x + pw * (m_AnchorMax.x - m_AnchorMin.x);
			h = m_SizeDelta.y + ph * (m_AnchorMax.y - m_AnchorMin.y);
		}

		// The rect's corners in this transform's plane: min (x0, y0), max (x1, y1).
		internal void Corners(out float x0, out float y0, out float x1, out float y1)
		{
			float w, h;
			Size(out w, out h);
			x0 = -m_Pivot.x * w;
			y0 = -m_Pivot.y * h;
			x1 = x0 + w;
			y1 = y0 + h;
		}
	}

	// Plain math; rotation and scale of rect transforms are ignored.
	public sealed class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null)
				return new Vector2(worldPoint.x, worldPoint.y);
			Vector3 s = cam.WorldToScreenPoint(worldPoint);
			return new Vector2(s.x, s.y);
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 p = rect.position;
			Vector3 world = cam == null ? new Vector3(screenPoint.x, screenPoint.y, p.z) : cam.ScreenPointAtDepthOf(screenPoint, p);
			localPoint = new Vector2(world.x - p.x, world.y - p.y);
			return true;
		}

		// Bounds of trans's rect and all the rects under it, relative to trans.
		public static Bounds CalculateRelativeRectTransformBounds(Transform trans)
		{
			RectTransform[] rects = trans.GetComponentsInChildren<RectTransform>();
			if (rects.Length == 0)
				return new Bounds(Vector3.zero, Vector3.zero);
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			Vector3 origin = trans.position;
			foreach (RectTransform r in rects)
			{
				float x0, y0, x1, y1;
				r.Corners(out x0, out y0, out x1, out y1);
				Vector3 p = r.position;
				float dx = p.x - origin.x, dy = p.y - origin.y;
				minX = System.Math.Min(minX, x0 + dx);
				minY = System.Math.Min(minY, y0 + dy);
				maxX = System.Math.Max(maxX, x1 + dx);
				maxY = System.Math.Max(maxY, y1 + dy);
			}
			return new Bounds(new Vector3((minX + maxX) / 2f, (minY + maxY) / 2f, 0f), new Vector3(maxX - minX, maxY - minY, 0f));
		}
	}

	public struct UIVertex
	{
	}
}
