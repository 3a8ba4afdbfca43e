using System;
using System.Collections.Generic;
using RalroRo.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	/// <summary>
	/// Recycles item views for a sideways list of equal-width items: only items between
	/// CurrentleftItem and CurrentrightItex have a view in InUseElements, and the rest of the views
	/// wait in UsableElements.
	/// </summary>
	public class OptimizedHorizontalScrollRect : ScrollRect
	{
		public List<RectTransform> InUseElements = new List<RectTransform>();
		public RectTransform Prefab;
		public int PreloadCount;
		public List<object> Container = new List<object>();
		private List<RectTransform> UsableElements;
		public int CurrentleftItem;
		public int CurrentrightItex;
		public System.Action<object, Component> Fill;
		private bool needToRecalc;
		private Vector2 RealStartPosition;
		private float rigthLine;
		private float leftLine;
		private float itemwidth;
		private float Contentwidth;
		private Rect ContentItemSize;
		private Vector2 TargetPosition;
		private Vector2 StartPosition;
		private ActionTweenRunner tweenRunner = new ActionTweenRunner() { continuous = false };


		protected override void OnDisable()
		{
			base.OnDisable();
			this.tweenRunner.Stop();
		}

		protected override void Awake()
		{
			base.Awake();
			// The first child of content serves as the size template, so content must have at
			// least one child before Awake runs.
			this.ContentItemSize = this.content.GetChild(0).GetComponent<RectTransform>().rect;
			this.StartPosition = this.content.localPosition;
			this.RealStartPosition = this.content.anchoredPosition;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			this.OnCanvasGroupChanged();
		}

		protected override void OnCanvasGroupChanged()
		{
			this.enabled = global::UIExtension.IsCanvasGroupInteractable(this.transform);
		}

		public int SelectedIndex
		{
			set
			{
				// With an empty Container the upper bound becomes -1, so the clamp yields -1 and
				// the target lands one item width to the right of the start.
				value = Mathf.Clamp(value, 0, this.Container.Count - 1);
				// Each index moves the content left by one item width, e.g. index 3 with 100-wide
				// items gives the start position minus 300 on x.
				this.TargetPosition = this.RealStartPosition - new Vector2(value * this.ContentItemSize.width, 0);
				this.StartPosition = this.content.anchoredPosition;
				this.StopMovement();
				ActionTween.Start(this, ref this.tweenRunner, this.ScrollAction, 0.2f);
			}
		}

		/// <summary>
		/// Анимированный скролл на элемент из конца
		/// </summary>
		public int SelectedLastIndex
		{
			set
			{
				value = Mathf.Clamp(value, 0, this.Container.Count - 1);
				// Places the chosen item flush with the right edge of the view; the two clamps
				// after this keep the target within the content, between 0 and the view width
				// minus the content width.
				this.TargetPosition = new Vector2(Contentwidth, 0) + this.RealStartPosition - new Vector2((value + 1) * this.ContentItemSize.width, 0);
				this.StartPosition = this.content.anchoredPosition;
				this.StopMovement();
				this.TargetPosition.x = Mathf.Min(0, this.TargetPosition.x);
				this.TargetPosition.x = Mathf.Max(-this.content.sizeDelta.x + Contentwidth, this.TargetPosition.x);
				ActionTween.Start(this, ref this.tweenRunner, this.ScrollAction, 0.2f);
			}
		}

		private void ScrollAction(float perc)
		{
			// Stops inertia on every tween step so that velocity left over from a drag cannot
			// fight the animation.
			this.StopMovement();
			this.content.anchoredPosition = Vector2Extension.Lerp(this.StartPosition, this.TargetPosition, perc);
		}

		public void AddElement(object elem)
		{
			this.Container.Add(elem);
		}

		/// <summary>
		/// Returns every view in use to the free list and empties Container; the list must then be
		/// refilled through AddElement and completed by Finish.
		/// </summary>
		public void Setup()
		{
			if (this.UsableElements == null)
			{
				Prefab = this.content.GetChild(0).GetComponent<RectTransform>();
				this.UsableElements = new List<RectTransform>();
				this.UsableElements.Add(Prefab);
			}
			this.StopMovement();
			this.Container.Clear();
			// Views in use go to the front so they are reused first, ahead of the inactive
			// template.
			this.UsableElements.InsertRange(0, InUseElements);
			this.InUseElements.Clear();
		}

		private RectTransform GetElement()
		{
			RectTransform element;
			if (UsableElements.Count > 0)
			{
				element = this.UsableElements[0];
				this.UsableElements.RemoveAt(0);
			}
			else
			{
				// When the free list is empty a new copy of the prefab is made, so the number of
				// views grows with the widest visible range.
				element = Instantiate(Prefab);
				//Скопированные элементы связываем с контетом
				element.GetComponent<RectTransform>().SetParent(this.content.transform, false);
			}
			//Проверка, если новый или выключенный, то включить
			if (!element.gameObject.activeSelf)
				element.gameObject.SetActive(true);

			return element;
		}

		private void OnValueChanged(Vector2 arg0)
		{
			this.CalculateNeeds();
		}

		private void CalculateNeeds()
		{
			// Skips the work while the content is overscrolled past either end, allowing an error
			// of two decimal places so positions exactly at 0 or 1 still update.
			if (this.Container.Count < 1 || ((this.horizontalNormalizedPosition < 0f || this.horizontalNormalizedPosition > 1f) && !this.horizontalNormalizedPosition.ApproximatelyScale(0f, 2) && !this.horizontalNormalizedPosition.ApproximatelyScale(1, 2)))
				return;
			this.leftLine = this.content.offsetMin.x;
			this.rigthLine = this.content.offsetMin.x - this.Contentwidth;
			// The left edge has passed the right side of the leftmost item, so that item's view is
			// handed back; the InUseElements check stops the removal from running on an empty
			// list.
			if (this.leftLine < (this.CurrentleftItem + 1) * -this.itemwidth && this.CurrentleftItem < this.Container.Count - 1 && this.InUseElements.Count > 0)
			{
				this.CurrentleftItem++;
				this.FreeElemOnleft();
				this.needToRecalc = true;
			}
			if (this.rigthLine > (this.CurrentrightItex - 1) * -this.itemwidth && this.CurrentrightItex > 0 && this.InUseElements.Count > 0)
			{
				this.CurrentrightItex--;
				this.FreeElemOnrigth();
				this.needToRecalc = true;
			}
			// Brings in the item to the left once the left edge moves back over its slot; the view
			// is filled with index CurrentleftItem - 1 before the counter drops.
			if (this.leftLine > this.CurrentleftItem * -this.itemwidth && this.CurrentleftItem > 0)
			{
				this.NeedElemOnleft();
				this.CurrentleftItem--;
				this.needToRecalc = true;
			}
			if (this.rigthLine < this.CurrentrightItex * -this.itemwidth && this.CurrentrightItex < this.Container.Count)
			{
				this.CurrentrightItex++;
				this.NeedElemOnrigth();
				this.needToRecalc = true;
			}
			// Calls itself again until no edge moves, so a fast scroll that skips several items is
			// settled in a single call.
			if (this.needToRecalc)
			{
				this.needToRecalc = false;
				this.CalculateNeeds();
			}
		}

		public void Finish()
		{
			var firstElemetX = this.content.offsetMin.x;
			//Теоретический leftItem (не с учетом preload)
			this.CurrentleftItem = Mathf.Clamp(Mathf.RoundToInt(firstElemetX / -this.itemwidth), 0, this.Container.Count - 1);
			// Starting with an empty range lets CalculateNeeds grow the right edge item by item
			// until the view is full.
			this.CurrentrightItex = this.CurrentleftItem;

			this.Contentwidth = this.transform.GetComponent<RectTransform>().rect.width;
			// Requires Setup to have run first, since Prefab and UsableElements are set there.
			this.itemwidth = Prefab.sizeDelta.x;

			this.SetContentwidth();

			// Removes all earlier listeners so calling Finish again does not register the handler
			// twice.
			this.onValueChanged.RemoveAllListeners();
			this.onValueChanged.AddListener(this.OnValueChanged);

			this.UsableElements.ForEach((t) => t.gameObject.SetActive(false));
			this.CalculateNeeds();
			this.velocity = Vector2.zero;
		}

		private void SetContentwidth()
		{
			// Content width equals Count × item width measured from its left offset, e.g. 10 items
			// of 100 give 1000.
			this.content.offsetMax = this.content.offsetMax.SetX(this.content.offsetMin.x + this.Container.Count * this.itemwidth);
		}

		private void NeedElemOnleft()
		{
			RectTransform elem = this.GetElement();
			this.Fill(this.Container[this.CurrentleftItem - 1], elem);
			elem.anchoredPosition = elem.anchoredPosition.SetX((this.CurrentleftItem - 1) * this.itemwidth);
			this.InUseElements.Insert(0, elem);
		}

		private void FreeElemOnleft()
		{
			RectTransform elem = this.InUseElements[0];
			this.InUseElements.RemoveAt(0);
			this.UsableElements.Add(elem);
		}


		private void FreeElemOnrigth()
		{
			RectTransform elem = this.InUseElements.LastOrDefault();
			this.InUseElements.RemoveAt(this.InUseElements.Count - 1);
			this.UsableElements.Add(elem);
		}

		private void NeedElemOnrigth()
		{
			RectTransform elem = this.GetElement();
			this.Fill(this.Container[this.CurrentrightItex - 1], elem);
			elem.anchoredPosition = elem.anchoredPosition.SetX((this.CurrentrightItex - 1) * this.itemwidth);
			this.InUseElements.Add(elem);
		}
	}
}
