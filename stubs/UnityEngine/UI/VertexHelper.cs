// Stand-in for Unity's VertexHelper: collects UI vertices and triangles (FillMesh hands them to a Mesh that draws nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper : IDisposable
    {
        private List<UIVertex> m_Vertices = new List<UIVertex>();
        private List<int> m_Indices = new List<int>();

        public VertexHelper()
        {
        }

        public VertexHelper(Mesh m)
        {
            // Meshes hold no vertices on the stand-in, so the helper starts empty.
        }

        public int currentVertCount
        {
            get
            {
                return m_Vertices.Count;
            }
        }

        public void Clear()
        {
            m_Vertices.Clear();
            m_Indices.Clear();
        }

        public void Dispose()
        {
            Clear();
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            m_Vertices[i] = vertex;
        }

        public void FillMesh(Mesh mesh)
        {
            // Unity then clears the mesh and writes the vertices and triangles into it; this stub
            // only checks the count and leaves the mesh untouched.
            if (m_Vertices.Count >= 65000)
            {
                throw new ArgumentException("Mesh can not have more than 65000 vertices");
            }
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            UIVertex vertex = new UIVertex();
            vertex.position = position;
            vertex.color = color;
            vertex.uv0 = uv0;
            m_Vertices.Add(vertex);
        }

        public void AddVert(UIVertex v)
        {
            m_Vertices.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int startIndex = currentVertCount;
            for (int i = 0; i < 4; i++)
            {
                AddVert(verts[i]);
            }

            AddTriangle(startIndex, startIndex + 1, startIndex + 2);
            AddTriangle(startIndex + 2, startIndex + 3, startIndex);
        }
    }
}
