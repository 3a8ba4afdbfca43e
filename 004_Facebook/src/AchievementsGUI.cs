/*
 * Lists every achievement in a pooled vertical scroll view each time the panel opens. InitPanel
 * sets up the scroll rect, registers the pool and adds one item per achievement before finishing.
 * The pool calls Fill to bind an item to a recycled AchievementElementGUI.
 */
using RalroRo.Components;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsGUI : FadeableGUI<AchievementsGUI>
{
	public OptimizedVerticalScrollRect ScrollRect;

	public ScrollRectElementPool Pool;

	protected override bool show(System.Action onHide = null)
	{
		if (!base.show(onHide))
		{
			return false;
		}
		InitPanel();
		return true;
	}

	private void InitPanel()
	{
		ScrollRect.enabled = true;
		ScrollRect.Setup();
		ScrollRect.pools.Add(Pool);
		Pool.Fill = Fill;
		foreach (RalroRo.Achievement achievement in ScriptableObjectBase<Achievements>.Instance.AchievementList)
		{
			ScrollRect.AddElement(achievement, 0);
		}
		ScrollRect.Finish();
	}

	private void Fill(ScrollRectItem scrollRectItem, ScrollRectElement scrollRectElement)
	{
		((AchievementElementGUI)scrollRectElement).Setup((RalroRo.Achievement)scrollRectItem.item);
	}

	/// <summary>
	/// Disables the scroll rect before hiding the panel.
	/// </summary>
	public void OnHideButton()
	{
		ScrollRect.enabled = false;
		hide();
	}
}
