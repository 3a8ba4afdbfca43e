using System.Collections.Generic;
using RalroRo.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	/// <summary>
	/// Virtualized list of mixed item kinds, where each ScrollRectItem names the pool that supplies
	/// its view; it scrolls vertically, or horizontally when horizontal is set.
	/// </summary>
	public class OptimizedVerticalScrollRect : ScrollRect, IOnElementHeightChanged
	{
		public List<ScrollRectItem> Container = new List<ScrollRectItem>();
		public List<IScrollRectElementBasePool> pools = new List<IScrollRectElementBasePool>();

		public Vector2 Size = Vector2.zero;
		public bool Dragable = true;
		public bool Clipping = false;

		private bool NeedToResetPools;
		private bool NeedToRecalculateHeight;
		public Vector2 sizeDelta { get { return this.content.sizeDelta; } }
		public float topLine;
		public float bottomLine;
		public float leftLine;
		public float rightLine;

		private ActionTweenRunner runner = new ActionTweenRunner();
		public Vector2 ViewSize;
		private bool Dragging;
		private bool needToRecalc;
		private bool calculatedThisFrame;
		private float lastRefreshTime;



		public ScrollRectItem AddElement(object elem, int index)
		{
			ScrollRectItem newItem = new ScrollRectItem()
			{
			    item = elem,
			    poolIndex = index,
			    scale = 1,
			    height = this.pools[index].DefaultHeight,
			    width = this.pools[index].DefaultWidth,
			    ScrollRectInterface = this
			};
			this.Container.Add(newItem);
			// Indices are renumbered after every add, because lookups match an item by poolIndex
			// and index.
			for (int i = 0; i < this.Container.Count; i++)
			{
				Container[i].index = i;
			}
			if (!this.horizontal)
			{
				// The content grows only along the scroll axis by the new item's default size, and
				// later size changes wait for NeedToRecalculateHeight.
				this.Size.y += newItem.height;
				this.content.sizeDelta = this.content.sizeDelta.SetY(Size.y);
			}
			else
			{
				this.Size.x += newItem.width;
				this.content.sizeDelta = this.content.sizeDelta.SetX(Size.x);
			}
				

			return newItem;
		}

		public void OnElementHeightChanged()
		{
			this.NeedToRecalculateHeight = true;
		}

		/// <summary>
		/// Width changes use the same flag as height changes, because the recalculation adds up
		/// both axes.
		/// </summary>
		public void OnElementWidthChanged()
		{
			NeedToRecalculateHeight = true;
		}

		public ScrollRectItem InsertElement(object elem, int poolIndex, int insertIndex)
		{
			ScrollRectItem newItem = new ScrollRectItem()
			{
			    item = elem,
			    poolIndex = poolIndex,
			    scale = 1,
			    height = this.pools[poolIndex].DefaultHeight,
			    width = this.pools[poolIndex].DefaultWidth,
			    ScrollRectInterface = this
			};
			this.Container.Insert(insertIndex, newItem);
			for (int i = 0; i < this.Container.Count; i++)
			{
				Container[i].index = i;
			}
			this.needToRecalc = true;
			if (!this.horizontal)
			{
				this.Size.y += newItem.height;
				this.content.sizeDelta = this.content.sizeDelta.SetY(Size.y);
			}
			else
			{
				this.Size.x += newItem.width;
				this.content.sizeDelta = this.content.sizeDelta.SetX(Size.x);
			}

			return newItem;
		}

		public void RefreshElement(ScrollRectItem elem)
		{
			this.needToRecalc = true;
			this.NeedToRecalculateHeight = true;
		}

		public void RemoveElement(ScrollRectItem elem)
		{
			this.Container.Remove(elem);
			for (int i = 0; i < this.Container.Count; i++)
			{
				Container[i].index = i;
			}
			this.NeedToRecalculateHeight = true;
			this.needToRecalc = true;
		}

		public List<ScrollRectItem> GetElementsinPoolRange(int poolIndex, int index)
		{

			List<ScrollRectItem> result = new List<ScrollRectItem>();
			// After the item given by pool and index is found, this collects the following items
			// until the next item of that same pool; it returns an empty list when there is no
			// match.
			bool found = false;

			for (int i = 0; i < this.Container.Count; i++)
			{
				ScrollRectItem elem = this.Container[i];
				if (found)
				{
					if (elem.poolIndex == poolIndex)
						return result;
					result.Add(elem);
				}
				else
				{
					found = elem.poolIndex == poolIndex && elem.index == index;
				}
			}
			return result;
		}

		public void Setup()
		{
			this.StopMovement();
			this.Container.Clear();
			this.pools.Clear();
			this.Size = Vector2.zero;
		}

		public void ForceRebuild()
		{
			this.needToRecalc = true;
			this.NeedToRecalculateHeight = true;
		}

		public void RefreshFills()
		{
			for (int i = 0; i < this.pools.Count; i++)
			{
				this.pools[i].RefreshFills();
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
		}

		private void OnValueChanged(Vector2 arg0)
		{
			this.CalculateNeeds();
			if (Dragging)
			{
				runner.Stop();
				return;
			}
			// Snapping begins only when no tween is running and horizontal speed is under 300, or
			// when the content is overscrolled.
			if (!runner.isRunning && (Mathf.Abs(this.velocity.x) < 300 || !this.horizontalNormalizedPosition.Between(0, 1)))
			{
				if (Clipping && this.Container.Count > 0)
				{
					int closestIndex = 0;
					float elemCenter = 0;
					float closestDistance = 100000000f;
					for (int i = 0; i < this.Container.Count; i++)
					{
						// Adds half of each width before and after the test, so elemCenter holds
						// the centre of item i at the moment it is compared with the view's
						// centre.
						elemCenter += this.Container[i].width / 2;
						float distanceToCenter = Mathf.Abs(-this.content.offsetMin.x + ViewSize.x / 2 - elemCenter);
						if (closestDistance > distanceToCenter)
						{
							closestIndex = i;
							closestDistance = distanceToCenter;
						}
						elemCenter += this.Container[i].width / 2;
					}
					// The pool and index of the closest item are passed, so ScrollToCenter finds that item.
					ScrollToCenter(this.Container[closestIndex].poolIndex, this.Container[closestIndex].index);
				}
			}
		}


		public override void OnDrag(PointerEventData eventData)
		{
			if (!Dragable) return;
			base.OnDrag(eventData);
		}

		public override void OnBeginDrag(PointerEventData eventData)
		{
			if (!Dragable) return;
			base.OnBeginDrag(eventData);
			if (eventData.button != PointerEventData.InputButton.Left)
				return;

			if (!this.IsActive())
				return;
			this.Dragging = true;
		}

		public override void OnEndDrag(PointerEventData eventData)
		{
			if (!Dragable) return;
			base.OnEndDrag(eventData);
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			this.Dragging = false;
			this.OnValueChanged(Vector2.zero);
		}

		/// <summary>
		/// Вызывается при смещении этого скрол ректа 
		/// All - полный пересчет
		/// </summary>
		public void CalculateNeeds(bool all = false)
		{
			// Runs at most once per frame, because Update clears this flag; a second call within
			// the same frame, including the tween's call with all set, does nothing.
			if (calculatedThisFrame) return;
			if ((this.verticalNormalizedPosition < 0f || this.verticalNormalizedPosition > 1f) && (!this.verticalNormalizedPosition.ApproximatelyScale(0f, 2) && !this.verticalNormalizedPosition.ApproximatelyScale(1, 2)))
				return;
			// Pools are reset only during a full pass, and only after something has raised
			// NeedToResetPools.
			if (this.NeedToResetPools && all)
			{
				for (int i = 0; i < this.pools.Count; i++)
				{
					this.pools[i].ResetPool();
				}
				this.NeedToResetPools = false;
			}
			if (NeedToRecalculateHeight || all)
			{

				Size = Vector2.zero;
				for (int i = 0; i < this.Container.Count; i++)
				{
					this.Size.x += this.Container[i].width;
					this.Size.y += this.Container[i].height;
				}
				this.NeedToRecalculateHeight = false;

				if (horizontal)
					this.content.sizeDelta = content.sizeDelta.SetX(Size.x);
				else
					this.content.sizeDelta = content.sizeDelta.SetY(Size.y);
			}

			// Visible band along y measured from the top of the content; lines 505 and 506 differ
			// by ViewSize.y, and SetElementHeight compares item positions against this band.
			this.topLine = -this.content.offsetMin.y - this.Size.y;
			this.bottomLine = -this.content.offsetMin.y - this.ViewSize.y - this.Size.y;

			this.leftLine = -this.content.offsetMin.x;
			this.rightLine = -this.content.offsetMin.x + this.ViewSize.x;

			needToRecalc = false;

			if (horizontal) SetElementWidth(all);
			else SetElementHeight(all);
			// Set before the pools are told about the scroll, so any CalculateNeeds they cause
			// within this frame returns at once.
			calculatedThisFrame = true;
			for (int i = 0; i < pools.Count; i++)
			{
				pools[i].OnScroll(this);
			}
		}

		public void OnDrawGizmos()
		{
			Gizmos.color = Color.red;
			for (int i = 0; i < this.pools.Count; i++)
			{
				var p = this.pools[i];
				var top = p.LeftLine * this.transform.lossyScale.x + this.content.position.x;
				var bot = p.RightLine * this.transform.lossyScale.x + this.content.position.x;

				Gizmos.DrawLine(new Vector3(top, -10 - i * 2 - 1, -6), new Vector3(top, 10 + i * 2 + 1, -6));
				Gizmos.DrawLine(new Vector3(bot, -10 - i * 2, -6), new Vector3(bot, 10 + i * 2, -6));
				Gizmos.DrawLine(new Vector3(top, -10 - i * 2 - 1, -6), new Vector3(bot, -10 - i * 2, -6));
				Gizmos.DrawLine(new Vector3(top, 10 + i * 2 + 1, -6), new Vector3(bot, 10 + i * 2, -6));
			}
		}

		/// <summary>
		/// Вызывается после добавления всех элементов, что бы вернутся к исходной позиции после перезаполнения всех элементов
		/// </summary>
		public void Finish()
		{
			// The view size is read here only, so Finish has to be called again after the viewport
			// is resized.
			this.ViewSize = this.transform.GetComponent<RectTransform>().rect.size;
			this.onValueChanged.RemoveAllListeners();
			this.onValueChanged.AddListener(this.OnValueChanged);
			this.StopMovement();
			this.topLine = Size.y;
			this.bottomLine = Size.y;
			this.leftLine = Size.x;
			this.rightLine = Size.x;
			for (int i = 0; i < pools.Count; i++)
			{
				pools[i].ResetPool();
			}
		}


		protected void Update()
		{
			this.calculatedThisFrame = false;
			// Even without changes, a refresh runs at least once each second.
			if (this.needToRecalc || this.lastRefreshTime + 1 < Time.time)
			{
				this.needToRecalc = false;
				this.CalculateNeeds();
				this.lastRefreshTime = Time.time;
			}
		}

		/// <summary>
		/// Просто прыгнуть на заданный объект, данный объект может оказаться при этом вверху списка, прыгает может и в середину
		/// </summary>
		public void SetVisible(ScrollRectItem item, bool isHeader = false)
		{

			if (this.NeedToRecalculateHeight)
			{

				this.Size = Vector2.zero;
				for (int i = 0; i < this.Container.Count; i++)
				{
					this.Size.x += this.Container[i].width;
					this.Size.y += this.Container[i].height;
				}
				this.NeedToRecalculateHeight = false;

				if (horizontal)
					this.content.sizeDelta = content.sizeDelta.SetX(Size.x);
				else
					this.content.sizeDelta = content.sizeDelta.SetY(Size.y);
			}

			float from = 0f;
			for (int i = 0; i < this.Container.Count; i++)
			{
				if (this.Container[i].poolIndex == item.poolIndex && this.Container[i].index == item.index)
					break;
				from += this.Container[i].height;

			}
			float dist = -topLine;

			// Where possible the item is left 60 units below the top edge, or 0 for a header;
			// otherwise it is scrolled just into view from the bottom.
			if (-topLine > from - ((isHeader) ? 0 : 60))
			{
				dist = from - ((isHeader) ? 0 : 60);
			}
			else
			{
				dist = Mathf.Max(-bottomLine, from + item.height) - ViewSize.y;
			}
			// Vertical normalized position counts from the bottom, hence 1 minus the distance
			// divided by the scrollable range; this divides by zero when the content is no taller
			// than the view.
			verticalNormalizedPosition = 1.0f - dist / (this.Size.y - ViewSize.y);
		}

		public void ScrollTo(ScrollRectItem item)
		{
			this.ScrollTo(item.poolIndex, item.index);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			this.runner.Stop();
		}

		public void ScrollTo(int poolindex, int elementIndex)
		{
			this.runner.Stop();
			float elemIndex = 0;
			for (int i = 0; i < this.Container.Count; i++)
			{
				if (this.Container[i].poolIndex == poolindex && this.Container[i].index == elementIndex)
					break;
				elemIndex += this.horizontal ? this.Container[i].width : this.Container[i].height;
			}
			// Offset of the item start divided by the scrollable length, e.g. an item at 300 in
			// 1000 content with a 500 view gives 0.6 (vertical: 0.4).
			float target = this.horizontal ? elemIndex / (this.Size.x - ViewSize.x) : 1.0f - elemIndex / (this.Size.y - ViewSize.y);
			float from = this.horizontal ? this.horizontalNormalizedPosition : this.verticalNormalizedPosition;
			ActionTween.Start(this, ref runner, (p) =>
		  {
			  //Not use ScrollSpeed, but time fixed
			  if (this.horizontal)
				  this.horizontalNormalizedPosition = Mathf.SmoothStep(from, target, p);
			  else
				  this.verticalNormalizedPosition = Mathf.SmoothStep(from, target, p);
			  // Fills in views along the whole path on each tween step, so no gaps show during the
			  // animation.
			  CalculateNeeds(true);
		  }, 0.5f);
		}

		public void ScrollToCenter(int poolindex, int elementIndex)
		{
			this.runner.Stop();
			float elemIndex = 0;
			for (int i = 0; i < this.Container.Count; i++)
			{
				if (this.Container[i].poolIndex == poolindex && this.Container[i].index == elementIndex)
				{
					elemIndex += this.Container[i].width * 0.5f;
					break;
				}
				elemIndex += this.Container[i].width;
			}
			// Moves the item's centre to the view's centre; the offset adds up widths even when
			// the list is vertical.
			float target = (elemIndex - ViewSize.x / 2) / (this.Size.x - ViewSize.x);
			float from = this.horizontal ? this.horizontalNormalizedPosition : this.verticalNormalizedPosition;
			ActionTween.Start(this, ref runner, (p) =>
		  {
			  //Not use ScrollSpeed, but time fixed
			  if (this.horizontal)
				  this.horizontalNormalizedPosition = Mathf.SmoothStep(from, target, p);
			  else
				  this.verticalNormalizedPosition = Mathf.SmoothStep(from, target, p);
			  CalculateNeeds(true);
		  }, 0.5f);
		}

		public void JumpToCenter(int poolindex, int elementIndex)
		{
			this.runner.Stop();
			float elemIndex = 0;
			for (int i = 0; i < this.Container.Count; i++)
			{
				if (this.Container[i].poolIndex == poolindex && this.Container[i].index == elementIndex)
				{
					elemIndex += this.Container[i].width * 0.5f;
					break;
				}
				elemIndex += this.Container[i].width;
			}
			float target = (elemIndex - ViewSize.x / 2) / (this.Size.x - ViewSize.x);
			float from = this.horizontalNormalizedPosition;
			//Not use ScrollSpeed, but time fixed
			if (this.horizontal)
				this.horizontalNormalizedPosition = target;
			else
				this.verticalNormalizedPosition = target;
			CalculateNeeds();
		}

		#region Pooling



		/// <summary>
		/// Set element Helper for ScrollRect
		/// </summary>
		/// <param name="tries">
		/// 	Dirty for slow calculating
		/// </param>
		private void SetElementHeight(bool all, int tries = 0)
		{

			float itemY = 0;
			needToRecalc = false;
			for (int i = 0; i < Container.Count; i++)
			{
				var item = Container[i];
				// Items with a scale below 0.5 take up their slot but never receive a view.
				if (item.scale < 0.5f)
				{
					itemY -= item.height;
					continue;
				}
				if ((itemY > bottomLine && itemY - item.height < topLine) || item.uiItem != null || pools[item.poolIndex].ForceCalculate)
				{
					needToRecalc |= pools[item.poolIndex].NeedElemOnBottom(item, i, itemY, horizontal, all);
					// In a partial pass, one pool that asks for a recalculation ends the pass
					// here, and Update finishes the work on a later frame.
					if (!all && needToRecalc)
						break;
				}
				itemY -= item.height;
			}
			if (!all && needToRecalc)
				return;
			tries++;
			// A full pass repeats at most five times in a row while pools keep asking for a
			// recalculation.
			if (needToRecalc && tries < 5)
				SetElementHeight(all, tries);
		}
		/// <summary>
		/// Set element Helper for ScrollRect
		/// </summary>
		/// <param name="tries">
		/// 	Dirty for slow calculating
		/// </param>
		private void SetElementWidth(bool all, int tries = 0)
		{

			float itemX = 0;
			needToRecalc = false;
			for (int i = 0; i < Container.Count; i++)
			{
				var item = Container[i];
				if (item.scale < 0.5f)
				{
					itemX += item.width;
					continue;
				}
				if ((itemX + item.width > leftLine && itemX < rightLine) || item.uiItem != null || pools[item.poolIndex].ForceCalculate)
				{
					needToRecalc |= pools[item.poolIndex].NeedElemOnBottom(item, i, itemX, horizontal, all);
					if (!all && needToRecalc)
						break;
				}
				itemX += item.width;
			}
			if (!all && needToRecalc)
				return;
			tries++;
			if (needToRecalc && tries < 5)
				SetElementWidth(all, tries);
		}
		#endregion
	}
}
