// Stand-in for Unity's Material: renders nothing; keeps the properties set on it by name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		private Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

		private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();


		public Texture mainTexture;

		public Vector2 mainTextureOffset;

		/// <summary>
		/// Only the shader's name is kept, as the material's name; the shader itself is not stored,
		/// unlike Unity's Material, whose shader property holds it.
		/// </summary>
		public Material(Shader shader)
		{
			if (shader != null)
			{
				name = shader.name;
			}
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
		}

		public Color color
		{
			get
			{
				return GetColor("_Color");
			}
			set
			{
				SetColor("_Color", value);
			}
		}

		public void SetFloat(string name, float value)
		{
			m_Floats[name] = value;
		}

		public void SetVector(string name, Vector4 value)
		{
			m_Vectors[name] = value;
		}

		public void SetColor(string name, Color value)
		{
			m_Colors[name] = value;
		}

		public Color GetColor(string name)
		{
			Color value;
			return m_Colors.TryGetValue(name, out value) ? value : Color.white;
		}
	}
}
