// Stand-in for NGUI's NGUITools: AddChild only.
using UnityEngine;

public static class NGUITools
{
	// An instance of prefab under parent, at its origin and unit scale.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
		}
		return go;
	}
}
