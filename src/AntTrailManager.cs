/*
 * Lights the path markers on the map at start: for each unlocked stage it switches every child
 * sprite of that stage's trail container to the active marker.
 */
using UnityEngine;

public class AntTrailManager : MonoBehaviour {

    public GameObject[] trailContianers;
    public AntTrailManager()
    {

    }
    void Start()
    {
        ApplySettings();
    }
    void ApplySettings()
    {
        // Stage buttons store ID 8, the bonus stage, as the theme index; with that theme no trail
        // is changed.
        if (Game.currentThemeIndex != 8)
        {
            // With three stages unlocked, containers 0 to 2 are lit, so the array needs at least
            // one entry per unlocked stage.
            for(int i = 0; i < Game.noOfStagesUnlocked; i++)
            {
                EnableAntTrailes(trailContianers[i]);
            }
        }
    }

    void EnableAntTrailes(GameObject container)
    {
        for(int i = 0; i < container.transform.childCount; i ++)
        {
            container.transform.GetChild(i).GetComponent<UISprite>().spriteName = "PathMarker_Active";
        }
    }

}
