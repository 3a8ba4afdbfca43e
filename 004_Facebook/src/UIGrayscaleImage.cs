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
		global::System.Single num = 1f;
		global::UnityEngine.Transform transform = base.transform;
		global::System.Collections.Generic.List<global::UnityEngine.Component> list = RalroRo.Helpers.ListPool<global::UnityEngine.Component>.Get();
		while (transform != null)
		{
			transform.GetComponents(typeof(global::UnityEngine.CanvasGroup), list);
			global::System.Boolean flag = false;
			global::System.Int32 i = 0;
			global::System.Int32 count = list.Count;
			while (i < count)
			{
				num *= ((global::UnityEngine.CanvasGroup)list[i]).alpha;
				if (((global::UnityEngine.CanvasGroup)list[i]).ignoreParentGroups)
				{
					flag = true;
				}
				i++;
			}
			if (flag)
			{
				break;
			}
			transform = transform.parent;
		}
		RalroRo.Helpers.ListPool<global::UnityEngine.Component>.Release(list);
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
			this.material.color = this.material.color.SetAlpha(global::UnityEngine.Mathf.Clamp01(num));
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
