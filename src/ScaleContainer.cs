/*
 * Stretches its object horizontally by the screen's aspect ratio, relative to a 3:2 baseline.
 */
using UnityEngine;

public class ScaleContainer : MonoBehaviour
{
	public UIWidget target;

    public float aspect;
    void Start()
    {
        aspect =  (float)Screen.width / Screen.height;

        // A 1920×1080 screen, aspect about 1.78, gives an X scale of about 1.19; a 3:2 screen
        // gives 1.
        transform.localScale = new Vector3 (aspect/1.5f, 1f, 1f);
    }
    void FixedUpdate()
	{
	}
}
