/*
 * Loads every sprite under the Atlas/ui_role resources path when the singleton wakes and indexes
 * them by sprite name for lookup through UIRolesSprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class Atlas : Singleton<Atlas> {
	string path = "Atlas/";
	public Dictionary<string, Sprite> m_roles = new Dictionary<string, Sprite>();
	public Dictionary<string, Sprite> UIRolesSprites { get { return m_roles; } }

	protected override void Awake () {
		base.Awake ();
		Sprite[] sprites = Resources.LoadAll<Sprite> (path + "ui_role");
		Debug.Log (sprites.Length + "  Sprites Loaded");

		for (int i = 0; i < sprites.Length; i++) {
			// Add throws if two loaded sprites share a name.
			m_roles.Add (sprites [i].name, sprites [i]);
		}

		sprites = null;
	}

}
