/*
 * Turns the earned stars gold at each map location at Start, reading Game.starsAwarded at the same
 * index as each container.
 */
using UnityEngine;

public class StarsDisplayManager : MonoBehaviour
{
    public static StarsDisplayManager instance;
    public GameObject[]                 starContainers;

	void Awake ()
	{
        if(instance == null)
        {
            instance = this;
        }
    }
	// Use this for initialization
	void Start ()
    {
		for (int i = 0; i < starContainers.Length; i++) {
			UpdateLocationStars (i, Game.starsAwarded [i]);
		}
	}

	void UpdateLocationStars (int locationIndex, int starEarnedCount)
    {
     
        // Two stars earned turn children Star 1 and Star 2 gold; each container needs children
        // named up to its star count, and starsAwarded needs an entry per container.
        for(int i = 0; i < starEarnedCount; i ++)
        {
            starContainers[locationIndex].transform.FindChild("Star " + (i + 1)).GetComponent<UISprite>().spriteName = "BalletMapStarGold";
        }
	}
}
