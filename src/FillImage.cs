/*
 * Fills a sprite from empty at a steady rate: after delay seconds, fillAmount grows by speed per
 * second each frame.
 */
using UnityEngine;

public class FillImage : MonoBehaviour
{

    UISprite mySprite;

    public float delay;
    public float speed;

    bool startFill = false;

    void Start()
    {
        mySprite = GetComponent<UISprite>();
        mySprite.fillAmount = 0f;
        Invoke("StartFilling", delay);

    }

    void StartFilling()
    {
        startFill = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (!startFill)
            return;

        // With speed 0.5, the fill reaches 1 after two seconds of filling.
        mySprite.fillAmount += speed * Time.deltaTime;
    }
}
