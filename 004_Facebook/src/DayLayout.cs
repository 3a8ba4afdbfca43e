/*
 * Story day layout whose OnClose asks MainMenuControl to close the story.
 */
using RalroRo.Attributes;
using System;
using Random = System.Random;

public class DayLayout : MultiHorizontalLayoutGroup
{
    public void OnClose()
    {
        RalroRoSingleton<MainMenuControl>.Instance.CloseStory();
    }
}
