/*
 * Sends gameplay, tutorial and shop events to Unity Analytics as named custom events, and mirrors
 * some of them to the GoogleAnalytics wrapper. That wrapper is only called when
 * GoogleAnalyticsProxySettings.Instance.Allowed is true. Level results and purchases are packed
 * into static dictionaries that are created on first use and reused for every later call. Each
 * call overwrites every key it uses, so no value carries over from an earlier event. One level end
 * can produce up to three Unity events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class TinyAnalytics
{
	/// <summary>
	/// Every call site here uses these constants, so changing one changes the event name reported
	/// from all of them.
	/// </summary>
	public const string EVENT_TUTORIAL_COMPLETE = "tutorial_complete_0";
	public const string EVENT_LEVEL_COMPLETE = "level_complete_0";
	public const string EVENT_FIRST_LEVEL_COMPLETE = "first_level_complete_0";
    public const string EVENT_LOST_LEVEL = "lost_level_0";
    public const string EVENT_PURCHASE = "purchase_0";

	/// <summary>
	/// Created on first access by the property below and then reused for every level result.
	/// </summary>
	private static Dictionary<string, object> s_LevelFinishDictionary;
	private static Dictionary<string, object> LevelFinishDictionary
	{
		get { return s_LevelFinishDictionary  ?? (s_LevelFinishDictionary = new Dictionary<string, object>()); }
	}
	
	private static Dictionary<string, object> s_FirstLevelFinishDictionary;
	private static Dictionary<string, object> FirstLevelFinishDictionary
	{
		get { return s_FirstLevelFinishDictionary ?? (s_FirstLevelFinishDictionary = new Dictionary<string, object>()); }
	}
	
	private static Dictionary<string, object> s_LostLevelDictionary;
	private static Dictionary<string, object> LostLevelDictionary
	{
		get { return s_LostLevelDictionary ?? (s_LostLevelDictionary = new Dictionary<string, object>()); }
	}

	public static void CustomEvent(string name, Dictionary<string, object> dictionary)
	{
		Analytics.CustomEvent(name, dictionary);
	}
	
	/// <summary>
	/// Unity Analytics always receives the transaction. The GoogleAnalytics "Buy" event is sent
	/// only when allowed, and the amount is formatted by decimal.ToString, so its text follows the
	/// current culture.
	/// </summary>
	public static void Transaction(string productID, decimal amount, string currency, string receiptPurchaseData, string signature)
	{
		Analytics.Transaction(productID, amount, currency);
		if (GoogleAnalyticsProxySettings.Instance.Allowed)
		{
			GoogleAnalytics.LogEvent("Buy", productID, currency, amount.ToString());
		}
	}
	
	public static void TrackInAppPurchase(string productId)
	{
	}

    public static void TrackMilestone(string name, string value)
    {
    }

    /// <summary>
    /// Builds a new dictionary on each call and reports the tutorial id under the key "ID".
    /// </summary>
    public static void TrackTutorialComplete(string tutorialId)
    {
		CustomEvent(EVENT_TUTORIAL_COMPLETE, new Dictionary<string, object>() {{"ID", tutorialId}});
    }

	public static void LogScreen(string screen)
	{
		if (GoogleAnalyticsProxySettings.Instance.Allowed)
		{
				GoogleAnalytics.LogScreen(screen);
		}
	}
	
	public static void LogEvent(string category, string action, string label = null, string value = null)
	{
		if (GoogleAnalyticsProxySettings.Instance.Allowed)
		{
			GoogleAnalytics.LogEvent(category, action, label, value);
		}
	}
	
	public static void LogButton(string action, string label = null, string value = null)
	{
		if (GoogleAnalyticsProxySettings.Instance.Allowed)
		{
			GoogleAnalytics.LogButtonPressed(action, label, value);
		}
	}
	
	/// <summary>
	/// Always sends level_complete. It also sends first_level_complete when this was the level's
	/// first completion, and lost_level when the level ended in GameOver, so one result can produce
	/// all three. CompletedLevels must already hold an entry for the selected level, because
	/// tries_count reads that entry's LevelStats count.
	/// </summary>
	public static void TrackLevelFinish(LevelStat levelStat)
	{
		LevelFinishDictionary["level_id"] = TinyData.Instance.SelectedLevel;
		LevelFinishDictionary["end_type"] = levelStat.EndType.ToString();
		LevelFinishDictionary["duration"] = levelStat.Duration;
		LevelFinishDictionary["bow_id"] = levelStat.BowID;
		LevelFinishDictionary["tower_used"] = levelStat.TowerAbilityUsed;
		LevelFinishDictionary["nontower_used"] = levelStat.NonTowerAbilityUsed;
		LevelFinishDictionary["arrow_slot_1"] = TinyData.SelectedArrow0;
		LevelFinishDictionary["arrow_slot_2"] = TinyData.SelectedArrow1;
		LevelFinishDictionary["tries_count"] = TinyData.Instance.CompletedLevels[TinyData.Instance.SelectedLevel].LevelStats.Count;
		LevelFinishDictionary["killer_name"] = levelStat.GetKillerName;
		CustomEvent(EVENT_LEVEL_COMPLETE, LevelFinishDictionary);
        if (GoogleAnalyticsProxySettings.Instance.Allowed)
        {
            GoogleAnalytics.LogEvent("Played", TinyData.Instance.SelectedLevel.ToStringFast(), null, null);
        }
		if (levelStat.IsFirstCompletition)
		{
			FirstLevelFinishDictionary["level_id"] = TinyData.Instance.SelectedLevel;
			FirstLevelFinishDictionary["tries_count"] = TinyData.Instance.CompletedLevels[TinyData.Instance.SelectedLevel].LevelStats.Count;
			// Sent straight through Analytics.CustomEvent rather than the wrapper, so the returned
			// result can be written to the log.
			Debug.Log(Analytics.CustomEvent(EVENT_FIRST_LEVEL_COMPLETE, FirstLevelFinishDictionary));
            if (GoogleAnalyticsProxySettings.Instance.Allowed)
            {
                GoogleAnalytics.LogEvent("FirstLevel", TinyData.Instance.SelectedLevel.ToStringFast(), null, null);
            }
		}
        if (levelStat.EndType == LevelStat.EndTypeEnum.GameOver)
        {
			LostLevelDictionary["level_id"] = TinyData.Instance.SelectedLevel;
			LostLevelDictionary["killer_name"] = levelStat.GetKillerName;
			CustomEvent(EVENT_LOST_LEVEL, LostLevelDictionary);
            if (GoogleAnalyticsProxySettings.Instance.Allowed)
            {
                GoogleAnalytics.LogEvent("DiedFrom", levelStat.GetKillerName, null, null);
            }
        }
	}
	
	private static Dictionary<string, object> s_PurchaseDictionary;
	private static Dictionary<string, object> PurchaseDictionary
	{
		get { return s_PurchaseDictionary ?? (s_PurchaseDictionary = new Dictionary<string, object>()); }
	}
	
	/// <summary>
	/// Records what was bought and the context of the purchase. currency is the PriceType enum cast
	/// to its integer value, and max_level is the number of CompletedLevels entries.
	/// </summary>
	public static void TrackPurchase(Item item)
	{
		PurchaseDictionary["id"] = item.ID;
		PurchaseDictionary["transaction_id"] = TinyData.GetPurchaseID;
		PurchaseDictionary["tutorial_id"] = TutorialManager.ActiveTutorialID;
		PurchaseDictionary["currency"] = (int) item.PriceType;
		PurchaseDictionary["is_playing"] = GameControl.IsPlaying;
		PurchaseDictionary["level"] = TinyData.Instance.SelectedLevel;
		PurchaseDictionary["max_level"] = TinyData.Instance.CompletedLevels.Count;
		CustomEvent(EVENT_PURCHASE, PurchaseDictionary);
        if (GoogleAnalyticsProxySettings.Instance.Allowed)
		{
			// The GoogleAnalytics label is "inapp" for a plain Item. A RewardItem is labelled
			// "rewarded" when its ChestType is Rewarded, and "claim" for any other chest type.
			string type = "inapp";
			RewardItem rItem = item as RewardItem;
			if (rItem != null)
			{
				type = rItem.ChestType == ChestTypeEnum.Rewarded ? "rewarded" : "claim";
			}
			GoogleAnalytics.LogEvent("Buy", item.ID, type, null);
		}
	}
}
