// Stand-in for Unity's CanvasRenderer: draws nothing; keeps the mesh, material and texture handed to it.
namespace UnityEngine
{
	public sealed class CanvasRenderer : Component
	{
		private Mesh m_Mesh;

		private Material m_Material;

		private Texture m_Texture;

		public void Clear()
		{
			m_Mesh = null;
			m_Material = null;
			m_Texture = null;
		}

		public void SetMesh(Mesh mesh)
		{
			m_Mesh = mesh;
		}

		public void SetMaterial(Material material, Texture texture)
		{
			m_Material = material;
			m_Texture = texture;
		}

		public void SetTexture(Texture texture)
		{
			m_Texture = texture;
		}
	}
}
