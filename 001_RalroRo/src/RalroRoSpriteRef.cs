using System;
using UnityEngine;


//Tie this to our Resolver so that we can modify what we 'reference' easily
//Since we could be using different resources/addressables concepts in our apps
[Serializable] //Need for unity inspector to be able to expose them
public class RalroRoSpriteRef : RalroRoBaseRef {
	public RalroRoSpriteRef() { } //Need contructor for some wierd weird circumstances

	//Shortcut to resolve this particular reference via app-global resolver
	public UnityEngine.Sprite Sprite { get {
			// An empty or null ResolverGUID short-circuits to null without asking the resolver.
			return ( !String.IsNullOrEmpty(ResolverGUID) ) ? Resolver.ResolveSpriteGUID(this) : null; }
	}

	/// <summary>
	/// Empty is decided by the resolved sprite, so a set GUID that fails to resolve also counts as
	/// empty.
	/// </summary>
	public override bool IsEmpty { get { return (Sprite == null); } }

	public override string ToString() {
		return base.ToString() + "; " + Sprite.PrintIsNull();
	}
}
