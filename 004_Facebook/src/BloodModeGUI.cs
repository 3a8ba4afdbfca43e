/*
 * Fadeable prompt drawn on layer 20. Its yes and no buttons both only hide it, and neither stores
 * a choice here.
 */
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Menu/BloodModeGUI")]
public class BloodModeGUI : FadeableGUI<BloodModeGUI>
{
    protected override int Layer { get { return 20; } }

    public void OnYesButton()
    {
        FadeableGUI<BloodModeGUI>.Hide();
    }

    public void OnNoButton()
    {
        FadeableGUI<BloodModeGUI>.Hide();
    }
}
