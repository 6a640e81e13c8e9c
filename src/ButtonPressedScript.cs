/*
 * Gives a pressed feel by tweening the object to factor times its starting scale on press and back
 * on release, each over half a second.
 */
using UnityEngine;

public class ButtonPressedScript : MonoBehaviour
{
	Vector3	initialScale;
	public float factor = 0.8f;
	void Start()
	{
		initialScale = transform.localScale;
	}

	void OnMouseDown ()
	{
		// This sets iTween's shared default ease, which also applies to later iTween calls
		// elsewhere that give no ease.
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.ScaleTo (gameObject, initialScale * factor, 0.5f);

	}

	void OnMouseUp()
	{
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.ScaleTo (gameObject, initialScale, 0.5f);
	}
}
