/*
 * Tests of the rating prompt, crash reporting and a failed Facebook sign-in; each test boots the
 * game through GameHost, advances frames or seconds, and then checks static singletons and the
 * files StorageManager wrote. Forget clears a class's cached static instance so that the next
 * access reads from disk, and GameHost.ForgetSaves does the same for saved data, which is how
 * these tests model a restart. Settings a test changes are put back in finally blocks so that
 * later tests boot with their defaults.
 */
using System;
using System.Reflection;
using RalroRo;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RateAndCrashTests
{
    /// <summary>
    /// Drops the save a class caches in its own static field, as a new process would.
    /// </summary>
    private static void Forget(Type t)
    {
        // The target is null because the field is static; if the type had no private static
        // "instance" field, GetField would return null and SetValue would throw
        // NullReferenceException.
        t.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    [Fact]
    public void RatingDialogOpensAtTheSixthEventRemindMeLaterAsksAgainLaterAndRatingSilencesItForThisBuild()
    {
        Forget(typeof(RateHelper));
        GameHost.Boot();
        GameHost.Frames(3);

        // Five events leave the dialog closed and the sixth opens it, so the prompt is reached on
        // the sixth call.
        for (int i = 0; i < 5; i++) RateHelper.TryToFire();
        Assert.False(NativeDialogManager.IsOpen);
        RateHelper.TryToFire();
        Assert.True(NativeDialogManager.IsOpen);
        NativeDialogManager.Answer(NativeDialogResult.Button3); // "Remind me later"
        // Remind me later resets the count to 0; one more event followed by Init reads back 1, so
        // a new cycle starts there.
        Assert.Equal(0, RateHelper.Instance.CurrentEventCount);
        RateHelper.TryToFire();
        RateHelper.Init();
        Assert.Equal(1, RateHelper.Instance.CurrentEventCount);

        // Trace: the count is 1, five more events bring it to 6 and the dialog opens again; after
        // Button1, six more events raise it to 12 and the dialog stays closed.
        for (int i = 0; i < 5; i++) RateHelper.TryToFire();
        NativeDialogManager.Answer(NativeDialogResult.Button1); // "Rate it now"
        for (int i = 0; i < 6; i++) RateHelper.TryToFire();
        RateHelper.Init();
        Assert.False(NativeDialogManager.IsOpen);
        Assert.Equal(12, RateHelper.Instance.CurrentEventCount);
        // Deserializing the file directly checks what reached disk, apart from the cached
        // instance.
        var saved = ProtobufSerializerV2.Instance.DeserializeObject<RateHelper>(System.IO.File.ReadAllBytes(StorageManager.GetFileName(typeof(RateHelper))));
        Assert.Equal(ComponentSettings.Instance.AppBuild.ToString(), saved.RatedVersion);
        Assert.Equal(12, saved.CurrentEventCount);
    }

    [Fact]
    public void TheRatingEventCountIsKeptOverARestart()
    {
        Forget(typeof(RateHelper));
        GameHost.Boot();
        GameHost.Frames(3);

        for (int i = 0; i < 3; i++) RateHelper.TryToFire();
        Forget(typeof(RateHelper));
        // Clearing both the static instance and the cached saves makes Init read the file, so a
        // count of 3 shows the count was stored.
        GameHost.ForgetSaves();
        RateHelper.Init();
        Assert.Equal(3, RateHelper.Instance.CurrentEventCount);
    }

    [Fact]
    public void CrashReportHooksTheLogOnlyWhenSetAndKeepsTheReportOffline()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        // With CrashReport off, a logged exception does not switch to the Error scene.
        Debug.LogException(new InvalidOperationException("first"));
        GameHost.Frames(3);
        Assert.NotEqual("Error", SceneManager.GetActiveScene().name);

        // LogManagerData is dropped so the boot below reads it again with crash reporting on.
        Forget(typeof(LogManagerData));
        ComponentSettings.Instance.CrashReport = true;
        ComponentSettings.Instance.CrashReportId = "test";
        try
        {
            GameHost.Boot();
            GameHost.Frames(3);
            // Two exceptions are logged; the report checked below holds "second" and not "third".
            Debug.LogException(new InvalidOperationException("second"));
            Debug.LogException(new InvalidOperationException("third"));
            GameHost.Frames(2);
            Assert.Equal("Error", SceneManager.GetActiveScene().name);

            // Twelve seconds pass before the PerformCrash log line is expected, and the report is
            // then read back as UTF-8 text from LogManagerData.PreviousMessage.
            GameHost.Seconds(12);
            Assert.Contains("Log: CrashLogDummyClient: PerformCrash", GameHost.Log);
            GameHost.ForgetSaves();
            string report = System.Text.Encoding.UTF8.GetString(StorageManager.Data<LogManagerData>().PreviousMessage);
            Assert.Contains("InvalidOperationException: second", report);
            Assert.Contains("\"log_level\":\"Exception\"", report);
            Assert.DoesNotContain("third", report);
        }
        finally
        {
            // Reset so the other tests boot without crash reporting.
            ComponentSettings.Instance.CrashReport = false;
            ComponentSettings.Instance.CrashReportId = null;
        }
    }

    [Fact]
    public void FailedFacebookSignInShowsItsErrorInAWarningThatItsButtonCloses()
    {
        GameHost.Boot();
        GameHost.Frames(3);

        // Login fails in this build and its message appears in the warning, whose first button
        // reads Close while the second is hidden.
        FacebookProxy.Login();
        var warning = WarningGUI.Instance;
        Assert.True(warning.gameObject.activeSelf);
        Assert.Equal("Facebook is not available in this build", warning.Text.text);
        Assert.Equal("Close", warning.ButtonTexts[0].text);
        Assert.False(warning.Buttons[1].activeSelf);

        // Button 0 closes the warning.
        warning.OnButton(0);
        Assert.False(warning.gameObject.activeSelf);
        GameHost.AssertNoErrorLogged();
    }
}
