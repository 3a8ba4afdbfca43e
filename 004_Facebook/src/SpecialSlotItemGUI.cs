/*
 * Drives one ability slot button. SetUp binds an ability and shows the slot either on, where a
 * click uses the ability, or gray with a plus sign, where a click opens a purchase dialog. While
 * the slot is off, a per-frame ActionManager job copies the ability's recharge percentage onto a
 * circular fill; at 1 the slot turns itself back on. Buying pauses time, blurs the screen and
 * fills PurchaseGUI, and a successful purchase dismisses the dialog, records the refill and, for
 * buy-and-use, uses the ability at once. Refill animates the ability's EndTime toward RefilledTime
 * over one second, and OnDisable cancels both job tokens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ActionManagment;

public class SpecialSlotItemGUI : BaseBehaviour
{
    private JobCancellationToken OnCountDownToken;
    private JobCancellationToken OnRefillToken;
    /// <summary>
    /// Every instance shares these static delegates. The slot itself is passed to ActionManager as
    /// the state object and cast back here.
    /// </summary>
    public static System.Action<object> OnCountDownAction = (object o) => { ((SpecialSlotItemGUI)o).OnCountDown(); };
    public static System.Action<object, float> OnRefillAction = (object o, float f) => { ((SpecialSlotItemGUI)o).OnRefill(f); };
    public static System.Action<object> OnRefillEndAction = (object o) => { ((SpecialSlotItemGUI)o).OnRefillEnd(); };
    private long startEndTime;
    public UIGrayscaleImage Image;
    public Image PlusSign;
    public Image Circle;
    public Button OnClickHandler;
    private AbilityInfo currentAbility;
    private System.Action onUseAction;
    private System.Func<bool> canUse;
    bool IsTarAbility;
    bool useAfterBuy;

    private void StartCountDown()
    {
        // Cancelling first means a second call replaces the update job instead of adding another
        // one.
        StopCountDown();
        OnCountDownToken = ActionManager.OnUpdate(OnCountDownAction, this);
    }

    private void StopCountDown()
    {
        OnCountDownToken.Cancel();
    }

    private void OnCountDown()
    {
        float v = currentAbility.Percentage;
        // Values below 1 always reach the fill. A full value, which turns the slot on, is applied
        // only while GameControl does not disallow refills.
        if (v < 1 || !GameControl.Instance.DisallowRefill)
        {
            Percentage = v;
        }
    }

    private void OnRefill(float percentage)
    {
        // A percentage of 0 keeps the EndTime captured in Refill and 1 reaches RefilledTime; for
        // example, at 0.5 EndTime sits halfway between them. The unclamped lerp extrapolates for
        // values outside 0..1.
        currentAbility.EndTime = RalroRo.Helpers.MathfHelper.LerpUnClamped(startEndTime, currentAbility.RefilledTime, percentage);
    }

    private void OnRefillEnd()
    {
        Circle.color = Color.white;
        RewardGUI.Instance.OnRewardAnimationFinished();
    }

    public void Refill()
    {
        // With no bound ability, the reward animation is still reported as finished.
        if (currentAbility == null)
        {
            RewardGUI.Instance.OnRewardAnimationFinished();
            return;
        }

        Circle.color = Color.green;
        // The current EndTime is the starting point of the lerp. The circle stays green until
        // OnRefillEnd makes it white again.
        startEndTime = currentAbility.EndTime;
        OnRefillToken = ActionManager.CancelableAction(OnRefillAction, OnRefillEndAction, this, 1f, true);
    }

    public bool IsOn
    {
        set
        {
            // On means a colored image with no plus sign, and a click uses the ability. Off means
            // gray with a plus sign, and a click buys. Listeners are cleared first so only one
            // click handler is bound.
            Image.IsGray = !value;
            PlusSign.gameObject.SetActive(!value);

            OnClickHandler.onClick.RemoveAllListeners();

            if (value)
            {
                OnClickHandler.onClick.AddListener(Use);
                OnCountDownToken.Cancel();
            }
            else
            {
                OnClickHandler.onClick.AddListener(Buy);
            }
        }
    }

    public float Percentage
    {
        set
        {
            Circle.fillAmount = value;
            // Reaching 1 turns the slot on, which also cancels the countdown job, and then the
            // chime plays.
            if (value >= 1)
            {
                IsOn = true;
                AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_MUSIC_EFFECT_Solo_Harp_Positive_01_MUSIC_EFFECT_Solo_Harp_Positive_01_stereo_wav.Play();
            }
        }
    }

    public bool CanBeRefilled
    {
        get
        {
            // True only while a bound ability is still recharging.
            return currentAbility != null && !currentAbility.IsReady;
        }
    }

    public void SetUp(AbilityInfo ability, bool isTar, System.Action onUse, System.Func<bool> canuse)
    {
        IsTarAbility = isTar;
        if (ability.IsEnabled)
        {
            cachedGameObject.SetActive(true);
            Image.gameObject.SetActive(true);

            currentAbility = ability;
            onUseAction = onUse;
            canUse = canuse;
            Image.sprite = ability.SpriteRef.Sprite;
            if (ability.IsReady)
            {
                IsOn = true;
            }
            else
            {
                // IsOn = false does not start the countdown, so it is restarted explicitly here.
                StopCountDown();
                IsOn = false;
                StartCountDown();
            }
        }
        else
        {
            cachedGameObject.SetActive(false);
            Image.gameObject.SetActive(false);
        }
    }

    IEnumerator CountDown()
    {
        while (true)
        {
            float curr = currentAbility.Percentage;
            if (curr < 1 || !GameControl.Instance.DisallowRefill)
            {
                Percentage = curr;
            }
            yield return null;
        }
    }

    public void ForceStart()
    {
        // Only a bound ability that is still recharging gets a countdown.
        if (currentAbility != null && !currentAbility.IsReady)
        {
            StartCountDown();
        }
    }

    public void ForceStop()
    {
        StopCountDown();
    }

    public void Use()
    {
        // The steps run in order: the ability is consumed, the slot goes gray, the countdown
        // restarts, and then the caller's callback runs.
        if (canUse())
        {
            currentAbility.Use();
            StopCountDown();
            IsOn = false;
            StartCountDown();
            onUseAction();
        }
    }

    public void Buy()
    {
        MenuStatGUI.ShowRight();
        MenuStatGUI.HideLeft();
        GameControl.PauseTime(0f);
        PostEffectManager.Instance.StartBlur();
        PurchaseGUI.Instance.Initialize();
        PurchaseGUI.Instance.SetImageSprite(currentAbility.SpriteRef.Sprite);
        PurchaseGUI.Instance.SetPrice(currentAbility.PriceInt);
        PurchaseGUI.Instance.SetPriceSprite(currentAbility.PriceSprite);
        PurchaseGUI.Instance.SetDescription(LanguageManager.GetFormat("purchase_ability_recharge", currentAbility.Name));
        PurchaseGUI.Instance.CancelAction = OnCancel;
        PurchaseGUI.Instance.BuyAction = () => { OnBuy(this); };
        // The use-now option is offered unless this is the Tar slot and Tar is already the current
        // special ability.
        if (!IsTarAbility || GameControl.Instance.CurrentSpecialAbility != GameControl.SpecialAbilityEnum.Tar)
        {
            PurchaseGUI.Instance.UseAction = () => { OnBuyAndUse(this); };
        }
        PurchaseGUI.Instance.Draw();
    }

    public void OnBuy(SpecialSlotItemGUI instance)
    {
        useAfterBuy = false;
        // Success continues in OnPurchaseFinish; failure only stops the dialog from closing.
        // OnBuyAndUse differs from this method only in the useAfterBuy flag, which
        // OnPurchaseFinish reads.
        Store.TryPurchase(instance.currentAbility, delegate
        {
            OnPurchaseFinish(instance);
        }, delegate
        {
            PurchaseGUI.Instance.CanClose = false;
        });
    }

    public void OnBuyAndUse(SpecialSlotItemGUI instance)
    {
        useAfterBuy = true;
        Store.TryPurchase(instance.currentAbility, delegate
        {
            OnPurchaseFinish(instance);
        }, delegate
        {
            PurchaseGUI.Instance.CanClose = false;
        });
    }

    public void OnPurchaseFinish(SpecialSlotItemGUI instance)
    {
        GameControl.Instance.DisallowRefill = false;
        OnDissmissDialog();

        // Records 0 for the Tar slot and 1 for any other slot.
        GameControl.CurrentStat.SpecialAbilityRefills.Add(IsTarAbility ? 0 : 1);

        if (useAfterBuy)
        {
            // Use still checks canUse, so buy-and-use may complete the purchase without using the
            // ability.
            Use();
        }
    }

    public void OnDisable()
    {
        OnCountDownToken.Cancel();
        OnRefillToken.Cancel();
    }

    public void OnCancel()
    {
        OnDissmissDialog();
    }


    public void OnDissmissDialog()
    {
        // Undoes what Buy set up: hides the right menu, restores time over 0.2, allows the dialog
        // to close again and ends the blur.
        MenuStatGUI.HideRight();
        GameControl.RestoreTime(0.2f);
        PurchaseGUI.Instance.CanClose = true;
        PostEffectManager.Instance.EndBlur();
    }
}
