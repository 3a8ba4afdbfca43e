/*
 * A speech bubble that shows tutorial messages on demand and otherwise cycles on timers between a
 * random smith line and a hidden state. SayRandom shows a line and schedules Hide after
 * ShowDuration. Hide schedules SayRandom after HideDuration. The two tokens let either pending
 * timer be cancelled.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using ActionManagment;

public class SmithBubbleGUI : BaseSingleton<SmithBubbleGUI>, IMessageDrawer
{
    public JobCancellationToken HideToken;
    public JobCancellationToken SayRandomToken;

    public GameObject AdditionalImageObject;
    public Image AdditionalImage;
    public GameObject Fill;

    public Text MessageText;
    public UnityEngine.UI.HerpElement Herp;

    public float ShowDuration;
    public float HideDuration;

    public void Draw(TutorialElement element)
    {
        // Cancels both pending timers so that a random line does not replace a tutorial message
        // and a timed Hide does not close it early.
        OnDestroy();

        var message = Tutorials.GetCachedInfo(element.MessageID).Messages[element.MessageIndex];

        if (!message.AdditionalImage.IsEmpty)
        {
            AdditionalImage.sprite = message.AdditionalImage.Sprite;
            Fill.gameObject.SetActive(true);
            AdditionalImageObject.gameObject.SetActive(true);
        }
        else
        {
            Fill.gameObject.SetActive(false);
            AdditionalImageObject.gameObject.SetActive(false);

        }

        MessageText.text = message.Text.Value;
        Herp.show();
    }

    public void SayRandom()
    {
        if(Herp == null)
            return;

        Herp.forceHide();
        // Random lines never show the additional image.
        Fill.gameObject.SetActive(false);
        AdditionalImageObject.gameObject.SetActive(false);
        MessageText.text = LanguageManager.GetPattern("smith_message").Random();
        Herp.show();

        HideToken = ActionManager.CancelableAction(HideAction, this, ShowDuration);
    }

    public void Hide()
    {
        if (Herp == null)
            return;

        Herp.hide();
        // The previous SayRandom timer is cancelled before a new one is scheduled, so only one is
        // pending.
        SayRandomToken.Cancel();
        SayRandomToken = ActionManager.CancelableAction(SayRandomAction, this, HideDuration);
    }

    public void Close()
    {
        Herp.hide();
    }

    /// <summary>
    /// Static delegates receive the instance as state; they are passed to
    /// ActionManager.CancelableAction together with this.
    /// </summary>
    public static System.Action<object> HideAction = o => ((SmithBubbleGUI)o).Hide();
    public static System.Action<object> SayRandomAction = o => ((SmithBubbleGUI)o).SayRandom();

    void OnDisable()
    {
        // Disabling cancels both pending timers and then schedules a fresh SayRandom after
        // HideDuration.
        OnDestroy();

        SayRandomToken.Cancel();
        SayRandomToken = ActionManager.CancelableAction(SayRandomAction, this, HideDuration);
    }

    void OnDestroy()
    {
        HideToken.Cancel();
        SayRandomToken.Cancel();
    }
}
