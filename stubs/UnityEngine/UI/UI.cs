// Stand-in for the Unity engine: the uGUI components (UnityEngine.UI). Values are kept; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Keeps uGUI component values in plain fields so game code can set and read them with nothing
	/// drawn; clicks reach Button and Toggle through OnPointerClick.
	/// </summary>
	public abstract class Graphic : MonoBehaviour
	{
		Color m_Color = new Color(1f, 1f, 1f, 1f);
		Material m_Material;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual Material material
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		/// <summary>
		/// Ignores both arguments. Unity's Graphic.Raycast also consults any ICanvasRaycastFilter
		/// components on the object and its parents, and none are consulted here.
		/// </summary>
		public virtual bool Raycast(Vector2 sp, Camera eventCamera)
		{
			return enabled && gameObject.activeInHierarchy;
		}

		protected virtual void OnFillVBO(List<UIVertex> vbo)
		{
		}
	}

	public class Text : Graphic
	{
		string m_Text = string.Empty;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value == null ? string.Empty : value; }
		}
	}

	public class Image : Graphic
	{
		Sprite m_Sprite;
		Sprite m_OverrideSprite;
		float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Sprite overrideSprite
		{
			get { return m_OverrideSprite == null ? m_Sprite : m_OverrideSprite; }
			set { m_OverrideSprite = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Selectable : MonoBehaviour
	{
		bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		/// <summary>
		/// Returns only the component's own flag. Unity also turns this false when a parent
		/// CanvasGroup has interactable off, and CanvasGroups are not consulted here.
		/// </summary>
		public virtual bool IsInteractable()
		{
			return m_Interactable;
		}
	}

	// A tap reaches a Button as Unity's event system delivers it: OnPointerClick (IPointerClickHandler).
	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		/// <summary>
		/// Does not check which pointer button was used. Unity's Button ignores any click that is
		/// not the left button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!enabled || !gameObject.activeInHierarchy || !IsInteractable())
				return;
			m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool m_IsOn;

		public ToggleEvent onValueChanged = new ToggleEvent();

		// Setting a new value fires onValueChanged, as in Unity.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				onValueChanged.Invoke(m_IsOn);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!enabled || !gameObject.activeInHierarchy || !IsInteractable())
				return;
			isOn = !isOn;
		}
	}

	public class InputField : Selectable
	{
		string m_Text = string.Empty;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value == null ? string.Empty : value; }
		}
	}

	public class ScrollRect : MonoBehaviour
	{
	}

	public class Mask : MonoBehaviour
	{
	}

	public class LayoutElement : MonoBehaviour
	{
		float m_MinHeight = -1f;

		public virtual float minHeight
		{
			get { return m_MinHeight; }
			set { m_MinHeight = value; }
		}
	}

	public class HorizontalLayoutGroup : MonoBehaviour
	{
	}
}
