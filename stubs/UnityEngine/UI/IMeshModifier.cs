// Stand-in for Unity's IMeshModifier: a component that changes a Graphic's mesh (never called: no mesh is built).
namespace UnityEngine.UI
{
    public interface IMeshModifier
    {
        void ModifyMesh(Mesh mesh);

        void ModifyMesh(VertexHelper verts);
    }
}
