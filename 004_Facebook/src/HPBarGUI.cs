/*
 * A pooled health bar that follows a world transform on the shared default canvas and shows
 * current HP as the horizontal scale of its bar. Spawn takes a bar from the pool, points it at the
 * target, fills it to max HP and records it in the static Instances list, which HideAll and
 * ShowAll walk. Despawn returns the bar to the pool through the handle that the pool passes into
 * Reset, so Reset must have run before Despawn.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PoolManagement;

public class HPBarGUI : RalroRoBehaviour, IPoolEvents {
	/// <summary>
	/// Every bar spawned and not yet despawned, so that HideAll and ShowAll can toggle them all at
	/// once.
	/// </summary>
	public static List<HPBarGUI> Instances = new List<HPBarGUI>();

	public static void HideAll() {
		for(int i=0;i<Instances.Count;i++) {
			Instances[i].cachedGameObject.SetActive(false);
		}
	}
	public static void ShowAll() {
		for(int i=0;i<Instances.Count;i++) {
			Instances[i].cachedGameObject.SetActive(true);
		}
	}
	private static Canvas HPCanvas;
	public RectTransform RT;
	public Transform HPTransform;
	public float MaxHP;
	private float currentHP;
	/// <summary>
	/// Setting this rescales the bar right away, so callers never need to refresh it themselves.
	/// </summary>
	public float CurrentHP {
		get {
			return currentHP;
		}
		set {
			currentHP = value;
			Recalculate();
		}
	}
	public Color BarImageColor {
		set {
			BarImage.color = value;
		}
	}
	public Image BarImage;
	public UIWorldFollower Follower;
	public RectTransform Bar;
	
	private PooledObjectBase pooledObject;
		
	public static HPBarGUI Spawn(Transform hpTransform, float maxHP) {
		return Spawn(hpTransform,maxHP,Color.red);
	}
	public static HPBarGUI Spawn(Transform hpTransform, float maxHP, Color color) {
		HPCanvas = RalroRoSingleton<GameGUI>.Instance.DefaultCanvas;
		var hpBar= ObjectPool.SpawnUI<HPBarGUI>("GUI/Menu/HPBar",HPCanvas.transform,hpTransform.position,Quaternion.identity);
		hpBar.Follower.FollowTransform = hpTransform;
		hpBar.MaxHP = maxHP;
		// Set after MaxHP so that the first Recalculate gives a ratio of 1 and a full bar.
		hpBar.CurrentHP = maxHP;
		hpBar.BarImageColor = color;
		// Moving the bar to first sibling draws it behind the canvas's other children.
		hpBar.RT.SetAsFirstSibling();
		Instances.Add(hpBar);
		return hpBar;
		
	}
	public static void Despawn(HPBarGUI instance) {
		if(instance != null) {
			instance.pooledObject.Despawn(false);
			Instances.Remove(instance);
		}
	}
	private float Percentage {
		get {
			// Ratio of current to max HP, for example 30 of 120 gives 0.25.
			return CurrentHP/MaxHP;
		}
	}
	void Recalculate() {
		// Only the X scale changes, so a ratio of 0.25 draws the bar at a quarter of its width.
		Bar.localScale = Bar.localScale.SetX(Percentage);
	}

	public void Hide () {
		cachedGameObject.SetActive(false);
	}
	
	public void Show () {
		cachedGameObject.SetActive(true);
		
	}
	
	public void Reset (PooledObjectBase po) {
		pooledObject = po;
	}
	
	public void Free () {
		
	}
}
