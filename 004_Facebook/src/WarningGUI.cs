using System;
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a Warning: its lines in Text, and one of Buttons per warning button with its label; the
/// buttons call OnButton with their index, which closes the warning and runs that button's action.
/// </summary>
[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/WarningGUI", DontDestroyOnLoad = false)]
public class WarningGUI : RalroRoSingleton<WarningGUI>
{
    public Text Text;
    public GameObject[] Buttons;
    public Text[] ButtonTexts;

    private Warning current;

    public static void Show(Warning warning)
    {
        Instance.show(warning);
    }

    private void show(Warning warning)
    {
        current = warning;
        cachedGameObject.SetActive(true);
        Text.text = string.Join(Environment.NewLine, warning.Lines.ToArray());
        for (int i = 0; i < Buttons.Length; i++)
        {
            bool used = i < warning.ButtonLabels.Count;
            Buttons[i].SetActive(used);
            if (used)
            {
                ButtonTexts[i].text = warning.ButtonLabels[i];
            }
        }
    }

    public void OnButton(int index)
    {
        cachedGameObject.SetActive(false);
        Action action = current.ButtonActions[index];
        if (action != null)
        {
            action();
        }
    }
}
