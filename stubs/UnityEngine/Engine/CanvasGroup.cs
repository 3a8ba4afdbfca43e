// Stand-in for Unity's CanvasGroup: holds the group's alpha and flags; a change sends OnCanvasGroupChanged to the active behaviours below it, as Unity does.
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's CanvasGroup, this stub does not implement ICanvasRaycastFilter, so it has no
	/// IsRaycastLocationValid.
	/// </summary>
	public sealed class CanvasGroup : Behaviour
	{
		private float m_Alpha = 1f;

		private bool m_Interactable = true;

		private bool m_BlocksRaycasts = true;

		private bool m_IgnoreParentGroups;

		public float alpha
		{
			get
			{
				return m_Alpha;
			}
			set
			{
				if (m_Alpha != value)
				{
					m_Alpha = value;
					SendChanged();
				}
			}
		}

		public bool interactable
		{
			get
			{
				return m_Interactable;
			}
			set
			{
				if (m_Interactable != value)
				{
					m_Interactable = value;
					SendChanged();
				}
			}
		}

		public bool blocksRaycasts
		{
			get
			{
				return m_BlocksRaycasts;
			}
			set
			{
				if (m_BlocksRaycasts != value)
				{
					m_BlocksRaycasts = value;
					SendChanged();
				}
			}
		}

		public bool ignoreParentGroups
		{
			get
			{
				return m_IgnoreParentGroups;
			}
			set
			{
				if (m_IgnoreParentGroups != value)
				{
					m_IgnoreParentGroups = value;
					SendChanged();
				}
			}
		}

		private void SendChanged()
		{
			if ((object)gameObject == null || !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
			{
				if (behaviour.isActiveAndEnabled)
				{
					Engine.Send(behaviour, "OnCanvasGroupChanged");
				}
			}
		}
	}
}
