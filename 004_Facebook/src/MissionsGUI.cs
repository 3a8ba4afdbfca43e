/*
 * Shows the three daily missions and a countdown to the next UTC midnight, refreshing the
 * countdown every half second through a cancelable timed action that reschedules itself. Showing
 * the panel or a successful paid reset rebuilds the mission rows; hiding or disabling cancels the
 * pending refresh.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ActionManagment;

public class MissionsGUI : FadeableGUI<MissionsGUI> {
    public static Action<object> PrintDateAction = delegate ( object o ) {
        (( MissionsGUI ) o).PrintDate ();
    };

    private JobCancellationToken PrintDateToken;
    public Text   ResetText;

    [HierarchyResolve]
    public Text                     ResetButtonText;
    public MissionElementGUI[]      MissionElements;

    public void ResetMissions () {
        if (Store.TryPurchaseMissionReset ()) {
            InitPanel ();
        }
    }

    public override void EditorSetup () {
        base.EditorSetup ();
        MissionElements = GetComponentsInChildren<MissionElementGUI> (true);
    }

    protected override bool show (Action onHide = null) {
        if (!base.show (onHide)) {
            return false;
        }
        InitPanel ();
        return true;
    }

    private void InitPanel () {
        // Expects at least three MissionElements and three daily missions.
        for (int i = 0; i < 3; i++) {
            MissionElements[ i ].Setup (TinyData.Instance.DailyMission.Missions[ i ]);
        }
        // The pending refresh is cancelled before PrintDate starts a new chain, so only one chain
        // runs.
        PrintDateToken.Cancel ();
        PrintDate ();
        ResetButtonText.text = ProtoLoader<TinySettings>.Instance.DailyRewardResetGem.ToStringFast ("Reset {0}");
    }

    private void PrintDate () {
        var targetDate = DateTime.UtcNow.AddDays (1);
        // Truncating tomorrow's date to midnight gives the reset time; at 22:30:15 UTC the target
        // is 00:00:00 and the difference of 1:29:45 prints as "01:29:45".
        targetDate = new DateTime (targetDate.Year , targetDate.Month , targetDate.Day,0,0,0);
        
        ResetText.text = LanguageManager.GetFormat ( "resets_in" , new DateTime ( targetDate.Ticks - DateTime.UtcNow.Ticks ).ToString ( "HH:mm:ss" ) );
        PrintDateToken = ActionManager.CancelableAction ( PrintDateAction , this , 0.5f , false );
    }
    public void OnHideButton () {
        PrintDateToken.Cancel ();
        hide ();
    }

    public override void OnDisable () {
        PrintDateToken.Cancel ();
    }
}
