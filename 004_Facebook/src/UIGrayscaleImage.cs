/*
 * UI Image that can draw with the shared grayscale material while still honoring CanvasGroup
 * fading. Setting IsGray swaps the material and recomputes alpha right away. OnCanvasGroupChanged
 * multiplies the alpha of each CanvasGroup from this object upward, stopping at a group that
 * ignores its parents. It writes the result into a private copy of the material, so one image's
 * alpha never leaks into another.
 */
using System;
using System.Collections.Generic;
using RalroRo;
using RalroRo.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class UIGrayscaleImage : Image
{
	private bool isGray;

	private Material grayInstance;

	public bool IsGray
	{
		get
		{
			return this.isGray;
		}
		set
		{
			this.isGray = value;
			// Turning gray on assigns the shared material, which OnCanvasGroupChanged replaces
			// with this image's own copy.
			this.material = (!value) ? null : ScriptableObjectBase<Images>.Instance.GrayscaleMaterial;
			if (this.IsGray)
			{
				this.OnCanvasGroupChanged();
			}
		}
	}

	protected override void OnCanvasGroupChanged()
	{
		base.OnCanvasGroupChanged();
		float alpha = 1f;
		Transform ancestor = base.transform;
		List<Component> canvasGroups = ListPool<Component>.Get();
		while (ancestor != null)
		{
			ancestor.GetComponents(typeof(CanvasGroup), canvasGroups);
			bool ignoresParentGroups = false;
			int i = 0;
			int count = canvasGroups.Count;
			while (i < count)
			{
				// Alphas multiply: a parent at 0.5 under a grandparent at 0.8 gives 0.4.
				alpha *= ((CanvasGroup)canvasGroups[i]).alpha;
				if (((CanvasGroup)canvasGroups[i]).ignoreParentGroups)
				{
					ignoresParentGroups = true;
				}
				i++;
			}
			if (ignoresParentGroups)
			{
				break;
			}
			ancestor = ancestor.parent;
		}
		ListPool<Component>.Release(canvasGroups);
		if (this.isGray && this.material.name == "GrayscaleMaterial")
		{
			// The copy is made once and keeps the shared name, so the name check above keeps
			// matching on later calls.
			if (this.grayInstance == null)
			{
				this.grayInstance = new Material(this.material);
				this.grayInstance.name = this.material.name;
			}
			if (this.material != this.grayInstance)
			{
				this.material = this.grayInstance;
			}
			this.material.color = this.material.color.SetAlpha(Mathf.Clamp01(alpha));
		}
	}

	/// <summary>
	/// Destroys the per-image material copy, which nothing else references.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (this.grayInstance != null)
		{
			UnityEngine.Object.Destroy(this.grayInstance);
			this.grayInstance = null;
		}
	}
}
