// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture): the values the scripts set and the host shows; no drawing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;

	public void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	[SerializeField] float mFillAmount = 1f;

	/// <summary>Kept within 0 to 1, as NGUI keeps it.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
