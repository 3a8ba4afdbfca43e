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
		global::System.Single alpha = 1f;
		global::UnityEngine.Transform ancestor = base.transform;
		global::System.Collections.Generic.List<global::UnityEngine.Component> canvasGroups = RalroRo.Helpers.ListPool<global::UnityEngine.Component>.Get();
		while (ancestor != null)
		{
			ancestor.GetComponents(typeof(global::UnityEngine.CanvasGroup), canvasGroups);
			global::System.Boolean ignoresParentGroups = false;
			global::System.Int32 i = 0;
			global::System.Int32 count = canvasGroups.Count;
			while (i < count)
			{
				alpha *= ((global::UnityEngine.CanvasGroup)canvasGroups[i]).alpha;
				if (((global::UnityEngine.CanvasGroup)canvasGroups[i]).ignoreParentGroups)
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
		RalroRo.Helpers.ListPool<global::UnityEngine.Component>.Release(canvasGroups);
		if (this.isGray && this.material.name == "GrayscaleMaterial")
		{
			if (this.grayInstance == null)
			{
				this.grayInstance = new Material(this.material);
				this.grayInstance.name = this.material.name;
			}
			if (this.material != this.grayInstance)
			{
				this.material = this.grayInstance;
			}
			this.material.color = this.material.color.SetAlpha(global::UnityEngine.Mathf.Clamp01(alpha));
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (this.grayInstance != null)
		{
			global::UnityEngine.Object.Destroy(this.grayInstance);
			this.grayInstance = null;
		}
	}
}
