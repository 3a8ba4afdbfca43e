/*
 * Grants a level-scaled arrow reward and slides the reward panel in. Slot 0 of the player's arrow
 * list always gets normal arrows. Once tutorial 5 is completed, one enabled special arrow chosen
 * at random also gets a bonus. Quantities are added straight to TinyData.Instance.Arrows, and Show
 * does not save them. Hide slides the panel out through the same Herp element.
 */
using System.Collections.Generic;
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

public class ArrowRewardGUI : BaseSingleton<ArrowRewardGUI>
{
    [HierarchyResolve(FilterType = HierarchyFilterTypeEnum.Filtered, Pattern = "ArrowImage")]
    public GameObject[] ArrowGameObjects;

    [HierarchyResolve(FilterType = HierarchyFilterTypeEnum.Filtered, Pattern = "ArrowImage")]
    public Image[] ArrowImages;
    
    [HierarchyResolve(FilterType = HierarchyFilterTypeEnum.Filtered, Pattern = "ArrowQuantity")]
    public Text[] ArrowQuantities;

	[HierarchyResolve(SearchType = HierarchySerachTypeEnum.HighestParent, FilterType = HierarchyFilterTypeEnum.Exact)]
	public HorizontalLayoutGroup Arrows;
	
    [HierarchyResolve(SearchType = HierarchySerachTypeEnum.Self, FilterType = HierarchyFilterTypeEnum.Exact)]
    public HerpElement Herp;

    bool CanRewardSpecialArrow;

    public void Show()
    {
        List<SpecialArrow> OwnedArrows = TinyData.Instance.Arrows;

        TinySettings settings = ProtoLoader<TinySettings>.Instance;

        // The level is shifted to start at one, so level 0 still scales the reward.
        int currentLevel = TinyData.CurrentLevel + 1;

        CanRewardSpecialArrow = TinyData.IsTutorialCompleted(5);

        ArrowGameObjects[1].SetActive(CanRewardSpecialArrow);

        // Example: base 5 and factor 0.5 with currentLevel 3 give 5 + (int)1.5 = 6 arrows, because
        // the product is truncated, not rounded.
        int normalArrowQuantity = settings.NormalArrowBase + (int)(currentLevel * settings.NormalArrowLVLFactor);

        OwnedArrows[0].Quantity += normalArrowQuantity;

        ArrowQuantities[0].text = normalArrowQuantity.ToStringFast();

        if (CanRewardSpecialArrow)
        {
            int specialArrowsMask = 0;

            // Index 0 is the normal arrow, so the mask collects only enabled special arrows from
            // index 1 upward.
            for (int i = 1; i < OwnedArrows.Count; i++)
            {
                if (OwnedArrows[i].IsEnabled)
                    specialArrowsMask = specialArrowsMask.AddBit(i);
            }
            
            int randomSpecialArrowIndex = specialArrowsMask.RandomBit();

            SpecialArrow selectedSpecialArrow = OwnedArrows[randomSpecialArrowIndex];

            int specialArrowQuantity = settings.SpecialArrowBase + (int)(currentLevel * settings.SpecialArrowLVLFactor);

            selectedSpecialArrow.Quantity += specialArrowQuantity;

            ArrowQuantities[1].text = specialArrowQuantity.ToStringFast();

            ArrowImages[1].sprite = selectedSpecialArrow.ImageSprite;
        }

        // Direction is set before show and hide, so the panel enters from the top and leaves
        // toward the bottom.
        Herp.Direction = UnityEngine.UI.Direction.Top;
        Herp.show();
    }

    public void Hide()
    {
        Herp.Direction = UnityEngine.UI.Direction.Bottom;
        Herp.hide();
    }
}
