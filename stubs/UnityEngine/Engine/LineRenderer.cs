// Stand-in for Unity's LineRenderer (the older API the files use): holds its points, widths and colors.
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[2];

		private float m_StartWidth = 1f;

		private float m_EndWidth = 1f;

		private Color m_StartColor = Color.white;

		private Color m_EndColor = Color.white;

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref m_Positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}

		public void SetWidth(float start, float end)
		{
			m_StartWidth = start;
			m_EndWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			m_StartColor = start;
			m_EndColor = end;
		}
	}
}
