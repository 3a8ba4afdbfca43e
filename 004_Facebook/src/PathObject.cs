/*
 * The visual of one path: GameControl enables the path it turns to, fades it in while the old
 * one fades out, then disables the old one.
 */
using UnityEngine;

public class PathObject : BaseBehaviour
{
    private const string TINT_COLOR_SHADER_FIELD = "_TintColor";

    public Renderer[] Renderers;

    public void SetEnabled(bool value)
    {
        cachedGameObject.SetActive(value);
    }

    public void SetAlpha(float alpha)
    {
        for (int i = 0; i < Renderers.Length; i++)
        {
            Material material = Renderers[i].material;
            Color color = material.GetColor(TINT_COLOR_SHADER_FIELD);
            color.a = alpha;
            material.SetColor(TINT_COLOR_SHADER_FIELD, color);
        }
    }
}
