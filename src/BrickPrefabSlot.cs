/*
 * Resolves a slot's prefab by finding its TypeName in a BrickSet. If no set is assigned, it takes
 * and keeps the set of the nearest parent BrickMap. Assigning Set or TypeName triggers Refresh.
 */
using System;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
[SelectionBase]
public class BrickPrefabSlot : PrefabSlot {
	[SerializeField]
	private BrickSet _set;
	public BrickSet Set {
		get { return _set; }
		set {
			_set = value;
			Refresh();
		}
	}

	[SerializeField]
	private string _name;
	public string TypeName {
		get { return _name; }
		set {
			_name = value;
			Refresh();
		}
	}

	[NonSerialized]
	public int Color = 0;

	public override GameObject Prefab {
		get {
			if (!_set) {
				var map = GetComponentInParent<BrickMap>();
				if (map) { _set = map.Set; }
			}
			if (!_set) { return null; }

			// Uses the first entry whose Name matches, and gives null when there is no match or
			// the entry has no Object.
			var entry = _set.Prefabs.FirstOrDefault(e => e.Name == _name);
			if (entry != null && entry.Object) {
				return entry.Object.gameObject;
			} else {
				return null;
			}
		}
		set {
			// do nothing
		}
	}

	public LevelBuilderObject Instance {
		get { return base.Instance.GetComponent<LevelBuilderObject>(); }
	}
}
