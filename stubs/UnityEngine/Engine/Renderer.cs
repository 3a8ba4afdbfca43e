// Stand-in for Unity's Renderer: draws nothing; holds its materials, enabled flag and sorting order.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material m_SharedMaterial;

		private bool m_Instanced;

		public bool enabled = true;

		public int sortingOrder;

		public Material sharedMaterial
		{
			get
			{
				return m_SharedMaterial;
			}
			set
			{
				m_SharedMaterial = value;
				m_Instanced = false;
			}
		}

		// The first read makes a copy of the shared material that belongs to this renderer alone.
		public Material material
		{
			get
			{
				if (!m_Instanced && m_SharedMaterial != null)
				{
					m_SharedMaterial = new Material(m_SharedMaterial);
					m_SharedMaterial.name = m_SharedMaterial.name + " (Instance)";
					m_Instanced = true;
				}
				return m_SharedMaterial;
			}
			set
			{
				m_SharedMaterial = value;
				m_Instanced = true;
			}
		}
	}
}
