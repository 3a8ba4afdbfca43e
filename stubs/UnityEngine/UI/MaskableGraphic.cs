// Stand-in for Unity's MaskableGraphic: a Graphic that can sit under a Mask; the stencil depth is never computed (no rendering).
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
        protected int m_StencilValue;

        protected MaskableGraphic()
        {
        }

        public virtual Material GetModifiedMaterial(Material baseMaterial)
        {
            return baseMaterial;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }
}
