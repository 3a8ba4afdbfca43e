/*
 * A full-screen level-up celebration that shows the art for the selected setting, fades its
 * background in, then animates the level number from the current level to the next. Sequence is
 * started by show and sets finished once the animation ends; a click after that hides the screen
 * once, fades the background out and then deactivates the object. Update also spins the first ray
 * graphic continuously.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ActionManagment;
using RalroRo.Attributes;

[RalroRoSingleton(LoadFromPrefab = true,PrefabName = "GUI/Game/LevelUpGUI")]
public class LevelUpGUI : FadeableGUI<LevelUpGUI> {
	public Text LevelText;

	public ParticleSystem LevelTextParticle;
	bool finished;
	bool hidden;
	
	JobCancellationToken FadeDownToken;
	JobCancellationToken FadeUpToken;
	
	public Sprite[] Sprites;
	public GameObject[] Man;
	public GameObject[] Elf;
	public GameObject[] Dwarf;
	public Image BackgroundImage;
	public Image Bow;
	public Image BowDwarf;
	public Image BowElf;
	public RectTransform[] Rays;
	public float RotationSpeed;
	public float RotationDifference;
	float currentRotation;
	float currentRotationDelta;
	public HerpElement LevelHerp;

	/// <summary>
	/// Fades background alpha from 1 to 0 as f goes from 0 to 1.
	/// </summary>
	private static System.Action<object, float> FadeDownAction = (object o, float f) => {
		LevelUpGUI fade = (LevelUpGUI)o;
		fade.BackgroundImage.color = fade.BackgroundImage.color.SetAlpha(Mathf.Lerp(1f, 0f, f));
	};
	/// <summary>
	/// Run after the fade-down to deactivate the whole screen.
	/// </summary>
	private static System.Action<object> InactiveAction = (object o) => {
		LevelUpGUI fade = (LevelUpGUI)o;
		fade.cachedGameObject.SetActive(false);
	};
	private static System.Action<object, float> FadeUpAction = (object o, float f) => {
		LevelUpGUI fade = (LevelUpGUI)o;
		fade.BackgroundImage.color = fade.BackgroundImage.color.SetAlpha(Mathf.Lerp(0f, 1f, f));
	};

	public override void OnDisable() {
		base.OnDisable();
		// Cancelling both fades keeps them from touching the image after the screen is disabled.
		FadeDownToken.Cancel();
		FadeUpToken.Cancel();
	}
	
	protected override int Layer {
		get {
			return 12;
		}
	}
	
	public void OnHideButton() {
		LevelUpGUI.Hide();
		// The fade-down takes as long as the first herp, and InactiveAction deactivates the object
		// once it ends.
		FadeDownToken = ActionManager.CancelableAction(FadeDownAction, InactiveAction, this, Herps[0].Duration,true);
	}
	
	public void Update() {
		// Clicks count only after Sequence sets finished, and hidden makes sure the hide runs
		// once.
		if(finished && !hidden && Input.GetMouseButtonDown(0)) {
			hidden = true;
			OnHideButton();
		}
		currentRotationDelta +=(Time.deltaTime * RotationSpeed);
		// The delta wraps within 0 to 1, so a negative RotationSpeed also loops.
		if(currentRotationDelta > 1f) {
			currentRotationDelta = 0f;
		}
		if(currentRotationDelta < 0f) {
			currentRotationDelta = 1f;
		}
		// Maps the delta to degrees; with RotationSpeed 0.5 the rays make one turn every two
		// seconds.
		currentRotation = Mathf.Lerp(0f,360f,currentRotationDelta);
		Rays[0].rotation = Quaternion.Euler(0,0,currentRotation);
	} 
	
	protected override bool show(System.Action onHide = null) {
		var ret = base.show (onHide);
		// Setup and animations run only when the base show succeeded.
		if(ret) {
			SetupCharacters(TinyData.Instance.SelectedSetting);
			StartCoroutine(Sequence());
			FadeUpToken = ActionManager.CancelableAction(FadeUpAction, this, Herps[0].Duration,true);
		}
		return ret;
	}
	
	void SetupCharacters(int i) {
		BackgroundImage.sprite = Sprites[i];
		// Setting 0 shows the man, 1 the dwarf and 2 the elf; any other value changes only the
		// background sprite.
		switch(i) {
		case 0:
			DwarfObjects(false);
			ElfObjects(false);
			ManObjects(true);
			break;
		case 1:
			ElfObjects(false);
			ManObjects(false);
			DwarfObjects(true);
			break;
		case 2:
			ManObjects(false);
			DwarfObjects(false);
			ElfObjects(true);
			break;
		}
	}

	
	[RalroRoEditor]
	public void ShowMan() {
		SetupCharacters(0);
	}
	
	[RalroRoEditor]
	public void ShowDwarf() {
		SetupCharacters(1);
	}
	
	[RalroRoEditor]
	public void ShowElf() {
		SetupCharacters(2);
	}
	
	public void ManObjects(bool active) {
		for(int i =0, l = Man.Length;i<l;i++) {
			Man[i].SetActive(active);
		}
		Bow.gameObject.SetActive(active);
		if(active) {
			// The bow sprite is set only when the group is turned on.
			Bow.sprite = Bows.CurrentSettingBow.SpriteRef.Sprite;
		}
	}
	public void DwarfObjects(bool active) {
		for(int i =0, l = Dwarf.Length;i<l;i++) {
			Dwarf[i].SetActive(active);
		}
		BowDwarf.gameObject.SetActive(active);
		if(active) {
			BowDwarf.sprite = Bows.CurrentSettingBow.SpriteRef.Sprite;
		}
	}
	public void ElfObjects(bool active) {
		for(int i =0, l = Elf.Length;i<l;i++) {
			Elf[i].SetActive(active);
		}
		BowElf.gameObject.SetActive(active);
		if(active) {
			BowElf.sprite = Bows.CurrentSettingBow.SpriteRef.Sprite;
		}
	}

	IEnumerator Sequence() {
		// Both flags are reset so a new showing starts without tap-to-close enabled.
		hidden = false;
		finished = false;
		// Waits for the first herp so the level text appears after the opening animation.
		yield return new WaitForSeconds(Herps[0].Duration);
		LevelHerp.show();
		LevelText.text = TinyData.CurrentLevel.ToStringFast();
		yield return new WaitForSeconds(LevelHerp.Duration);
		GUIFireWork.PopRandom(3);
		LevelTextParticle.Play();
		yield return new WaitForSeconds(0.5f);
		// Switches from the current level to the next one after the fireworks.
		LevelText.text = (TinyData.CurrentLevel + 1).ToStringFast();
		// Reparenting with worldPositionStays true keeps the text where it is on screen, and the
		// scale is then reset to one.
		LevelHerp.transform.SetParent(Herps[1].transform,true);
		LevelHerp.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(0.5f);
		finished = true;
	}
}
