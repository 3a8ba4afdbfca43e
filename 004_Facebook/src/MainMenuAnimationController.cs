/*
 * Plays the main-menu character animations for the Man, Dwarf and Elf settings through a singleton
 * instance. Static entry points cross-fade one character into a powder, playable or not-playable
 * clip and queue its idle clip after it. ThrowPowder sets isThrowing and stores a finish callback;
 * OnExplosion clears the flag and runs that callback, while Cancel clears both without running it.
 * RefreshBows shows one of five bow objects per character according to the bow settings.
 */
using System;
using System.Linq;


using UnityEngine;

public class MainMenuAnimationController : RalroRoSingleton<MainMenuAnimationController>
{
	
	public Animation ManAnimation;
	
	public string ManAnimationIdleName;
	public string ManAnimationPowderName;
	public string ManAnimationPlayable;
	
	public GameObject[] ManBows;
	
	public Animation DwarfAnimation;

	public string DwarfAnimationIdleName;
	public string DwarfAnimationNotPlayable;
	public string DwarfAnimationPlayable;
	public string DwarfAnimationPowderName;
	
	public GameObject[] DwarfBows;
	
	public Animation ElfAnimation;
	
	public string ElfAnimationIdleName;
	public string ElfAnimationPowderName;
	public string ElfAnimationNotPlayable;
	public string ElfAnimationPlayable;
	
	public GameObject[] ElfBows;

	/// <summary>
	/// Set by ThrowPowder, run by OnExplosion and cleared by Cancel; null means there is nothing to
	/// run.
	/// </summary>
	private Action onFinishAction;

	/// <summary>
	/// True from ThrowPowder until OnExplosion or Cancel; Playable and MainMenuControl's swipe
	/// handling both check it.
	/// </summary>
	public bool isThrowing = false;

	/// <summary>
	/// Collects each character's bow objects by searching all child transforms, inactive ones
	/// included, for names containing that character's bow prefix. RefreshBows treats the array
	/// position as the bow index, so child order decides which object matches which index.
	/// </summary>
	public override void EditorSetup()
	{
		base.EditorSetup();

		ManBows = base.GetComponentsInChildren<Transform>(true).ToList().Select(p => p.gameObject).Where(p => p.name.Contains("man_bow_0")).ToArray();
		DwarfBows = base.GetComponentsInChildren<Transform>(true).ToList().Select(p => p.gameObject).Where(p => p.name.Contains("dwarf_crossbow0")).ToArray();
		ElfBows = base.GetComponentsInChildren<Transform>(true).ToList().Select(p => p.gameObject).Where(p => p.name.Contains("elf_bow0")).ToArray();

	}

	public override void RalroRoAwake()
	{
		base.RalroRoAwake();

		RefreshBows();
	}


	/// <summary>
	/// For each character, activates only the bow whose position equals Bows.BowIndexBySetting for
	/// that setting (0 for the Man bows, 1 for Dwarf, 2 for Elf) and deactivates the rest; an index
	/// of 2 leaves only element 2 of five active, and an index outside 0 to 4 leaves none. Each
	/// array must hold at least five objects, or the loop throws.
	/// </summary>
	public void RefreshBows()
	{
		int selectedIndex = Bows.BowIndexBySetting(0);
		for ( int i = 0; i < 5; i++ )
			ManBows[i].SetActive(i == selectedIndex);

		selectedIndex = Bows.BowIndexBySetting(1);
		for ( int i = 0; i < 5; i++ )
			DwarfBows[i].SetActive(i == selectedIndex);

		selectedIndex = Bows.BowIndexBySetting(2);
		for ( int i = 0; i < 5; i++ )
			ElfBows[i].SetActive(i == selectedIndex);
	}




	/// <summary>
	/// isThrowing is set first, so Playable calls made during the throw are ignored. A type outside
	/// the three cases still plays the sound and sets the flag and callback, so OnExplosion must
	/// still arrive to clear them.
	/// </summary>
	public static void ThrowPowder(LevelSettingTypeEnum type, System.Action onFinish)
	{
		RalroRoSingleton<MainMenuAnimationController>.Instance.isThrowing = true;

		AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_magic_powder_explosion_wav.Play();
		switch (type)
		{
			case LevelSettingTypeEnum.Man:
				RalroRoSingleton<MainMenuAnimationController>.Instance.ManAnimation.CrossFade( RalroRoSingleton<MainMenuAnimationController>.Instance.ManAnimationPowderName );
				RalroRoSingleton<MainMenuAnimationController>.Instance.ManAnimation.CrossFadeQueued( RalroRoSingleton<MainMenuAnimationController>.Instance.ManAnimationIdleName );
				break;
			case LevelSettingTypeEnum.Dwarf:
				RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimation.CrossFade( RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimationPowderName );
				RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimation.CrossFadeQueued( RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimationIdleName );
				break;
			case LevelSettingTypeEnum.Elf:
				RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimation.CrossFade( RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimationPowderName );
				RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimation.CrossFadeQueued( RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimationIdleName );
				break;
		}
		RalroRoSingleton<MainMenuAnimationController>.Instance.onFinishAction = onFinish;
	}


	/// <summary>
	/// Skipped while a throw is in progress, so the powder clip is not replaced.
	/// </summary>
	public static void Playable(LevelSettingTypeEnum type)
	{
		if (RalroRoSingleton<MainMenuAnimationController>.Instance.isThrowing)
			return;
		switch (type)
		{
			case LevelSettingTypeEnum.Man:
				RalroRoSingleton<MainMenuAnimationController>.Instance.ManAnimation.CrossFade( RalroRoSingleton<MainMenuAnimationController>.Instance.ManAnimationPlayable );
				RalroRoSingleton<MainMenuAnimationController>.Instance.ManAnimation.CrossFadeQueued( RalroRoSingleton<MainMenuAnimationController>.Instance.ManAnimationIdleName );
				break;
			case LevelSettingTypeEnum.Dwarf:
				RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimation.CrossFade( RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimationPlayable );
				RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimation.CrossFadeQueued( RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimationIdleName );
				break;
			case LevelSettingTypeEnum.Elf:
				RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimation.CrossFade( RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimationPlayable );
				RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimation.CrossFadeQueued( RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimationIdleName );
				break;
		}
	}

	/// <summary>
	/// Only Dwarf and Elf have not-playable clips; a Man type matches no case and changes nothing.
	/// Unlike Playable, this does not check isThrowing.
	/// </summary>
	public static void NotPlayable(LevelSettingTypeEnum type)
	{
		switch (type)
		{
			case LevelSettingTypeEnum.Dwarf:
				RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimation.CrossFade( RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimationNotPlayable );
				RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimation.CrossFadeQueued( RalroRoSingleton<MainMenuAnimationController>.Instance.DwarfAnimationIdleName );
				break;
			case LevelSettingTypeEnum.Elf:
				RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimation.CrossFade( RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimationNotPlayable );
				RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimation.CrossFadeQueued( RalroRoSingleton<MainMenuAnimationController>.Instance.ElfAnimationIdleName );
				break;
		}
	}

	/// <summary>
	/// Resets throw state without running the stored callback; the clip already playing keeps
	/// playing.
	/// </summary>
	public static void Cancel()
	{
		RalroRoSingleton<MainMenuAnimationController>.Instance.isThrowing = false;
		RalroRoSingleton<MainMenuAnimationController>.Instance.onFinishAction = null;
	}

	/// <summary>
	/// Clears the throw flag and runs the stored callback if there is one; the callback itself is
	/// left in place after running.
	/// </summary>
	public void OnExplosion()
	{
		isThrowing = false;
		if (RalroRoSingleton<MainMenuAnimationController>.Instance.onFinishAction != null)
		{
			RalroRoSingleton<MainMenuAnimationController>.Instance.onFinishAction();
		}
	}

}
