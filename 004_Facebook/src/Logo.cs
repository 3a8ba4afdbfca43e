
/*
 * Hides the logo image, fades it in over FadeDuration, holds it for WaitDuration, fades it out
 * over the same duration, then loads the "Main_menu" level. Fade yields on each nested coroutine,
 * so the three phases run strictly one after another.
 */
using UnityEngine;
using UnityEngine.UI;

public class Logo : BaseBehaviour
{
    AsyncOperation async;

    public Image LogoImage;

    public float FadeDuration;
    public float WaitDuration;

    public override void RalroRoAwake()
    {
        base.RalroRoAwake();

    }

    public void Start()
    {
        // Alpha starts at zero so the logo is not visible before the fade-in begins.
        this.LogoImage.color = this.LogoImage.color.SetAlpha(0f);
        StartCoroutine(Fade());
    }

    System.Collections.IEnumerator Fade()
    {
        yield return this.StartCoroutine(EnumeratorExtension.PeriodicActionScaledEnumerator(this.FadeDuration, new System.Action<float>((f) =>
            {
                this.LogoImage.color = this.LogoImage.color.SetAlpha(f);

            })));

        yield return new WaitForSeconds(this.WaitDuration);

        yield return this.StartCoroutine(EnumeratorExtension.PeriodicActionScaledEnumerator(this.FadeDuration, new System.Action<float>((f) =>
        {
            // Fade-out reuses the same progress value f, inverted as 1 - f.
            this.LogoImage.color = this.LogoImage.color.SetAlpha(1 - f);

        })));
        GameManager.LoadLevel("Main_menu");


    }

}
