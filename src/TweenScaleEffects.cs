/*
 * Replays a set of scale tweens each time the object becomes active and rewinds them when it goes
 * inactive.
 */
using UnityEngine;

public class TweenScaleEffects : MonoBehaviour
{

    public TweenScale[] tweenScaleObjects;

    /// <summary>
    /// Skips the first OnEnable, which Unity runs before Start, so the first activation plays the
    /// tweens only once.
    /// </summary>
    bool isStarting = true;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < tweenScaleObjects.Length; i++)
        {
            tweenScaleObjects[i].PlayForward();
        }
        isStarting = false;
    }

    void OnEnable()
    {

        if (isStarting)
        {
            return;
        }
        for (int i = 0; i < tweenScaleObjects.Length; i++)
        {
            tweenScaleObjects[i].PlayForward();
        }
    }

    void OnDisable()
    {


        for (int i = 0; i < tweenScaleObjects.Length; i++)
        {
            // Rewinding here lets the next enable play them from the start.
            tweenScaleObjects[i].ResetToBeginning();
        }
    }
}
