// Stand-in for Unity's TextGenerator: lays text out in fixed-width cells (half the font size wide, one font size high, a new line at '\n'),
// four vertices per character plus one closing quad as Unity 5's generator; every character counts as visible and best fit keeps the font size.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class TextGenerator
	{
		private List<UIVertex> m_Verts = new List<UIVertex>();

		private int m_CharacterCountVisible;

		private int m_FontSizeUsedForBestFit;

		public TextGenerator()
		{
		}

		public IList<UIVertex> verts
		{
			get
			{
				return m_Verts;
			}
		}

		public int characterCountVisible
		{
			get
			{
				return m_CharacterCountVisible;
			}
		}

		public int fontSizeUsedForBestFit
		{
			get
			{
				return m_FontSizeUsedForBestFit;
			}
		}

		public void Invalidate()
		{
			m_Verts.Clear();
			m_CharacterCountVisible = 0;
		}

		public bool Populate(string str, TextGenerationSettings settings)
		{
			if (str == null)
			{
				str = string.Empty;
			}
			m_Verts.Clear();
			float size = settings.fontSize;
			float width = size * 0.5f;
			float x = 0f;
			float y = 0f;
			for (int i = 0; i < str.Length; i++)
			{
				AddQuad(x, y, (str[i] == '\n') ? 0f : width, size, settings.color);
				if (str[i] == '\n')
				{
					x = 0f;
					y -= size;
				}
				else
				{
					x += width;
				}
			}
			AddQuad(x, y, 0f, size, settings.color);
			m_CharacterCountVisible = str.Length;
			m_FontSizeUsedForBestFit = settings.fontSize;
			return true;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			int lines = 1;
			if (str != null)
			{
				for (int i = 0; i < str.Length; i++)
				{
					if (str[i] == '\n')
					{
						lines++;
					}
				}
			}
			return lines * settings.fontSize;
		}

		// Top-left, top-right, bottom-right, bottom-left.
		private void AddQuad(float x, float y, float width, float height, Color32 color)
		{
			UIVertex vertex = new UIVertex();
			vertex.color = color;
			vertex.position = new Vector3(x, y, 0f);
			m_Verts.Add(vertex);
			vertex.position = new Vector3(x + width, y, 0f);
			m_Verts.Add(vertex);
			vertex.position = new Vector3(x + width, y - height, 0f);
			m_Verts.Add(vertex);
			vertex.position = new Vector3(x, y - height, 0f);
			m_Verts.Add(vertex);
		}
	}
}
