/*
 * Static handlers for the menu, restart, smith and next-level buttons. Each navigation handler
 * does nothing while a load is running, and next-level advances the saved level before loading
 * that level's scene.
 */
using UnityEngine;

public static class CommonButtonActions
{
    public const float DarknessAlpha = 0.35f;

    public static void AdvanceLevel()
    {
        if (TinyData.Instance.SelectedLevel < 72)
        {
            ++TinyData.Instance.SelectedLevel;
        }

        // Integer division: level 30 gives setting 1, and OnNextLevelButton then loads "Level2";
        // at the cap of 72 it gives setting 3 and "Level4".
        TinyData.Instance.SelectedSetting = TinyData.Instance.SelectedLevel / 24;

        Debug.Log("Selected Level: " + TinyData.Instance.SelectedLevel);
    }

    public static void OnMenuButton(bool save = true)
    {
        if (LoadingHandler.IsLoading)
        {
            return;
        }

        // Set before the load so the main menu can read which screen to open.
        MainMenuControl.FirstScreenSmith = false;
        TinyData.SelectLastLevel();
        GameManager.LoadLevel("Main_menu");
    }

    public static void OnRestartButton()
    {
        if (LoadingHandler.IsLoading)
        {
            return;
        }
        GameControl.Restart();
    }

    public static void OnSmithButton()
    {
        if (LoadingHandler.IsLoading)
        {
            return;
        }

        MainMenuControl.FirstScreenSmith = true;
        TinyData.SelectLastLevel();
        GameManager.LoadLevel("Main_menu");
    }

    public static void OnNextLevelButton()
    {
        if (LoadingHandler.IsLoading)
        {
            return;
        }

        AdvanceLevel();
        GameManager.LoadLevel("Level" + (TinyData.Instance.SelectedSetting + 1));
    }

    public static bool OnTryToRefill()
    {
        return Store.TryPurchaseArrowRefill();
    }
}
