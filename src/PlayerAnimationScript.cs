/*
 * Drives the character's legacy Animation component. Idle and Walk loop on the default layer. The
 * twelve dance clips sit on layer 3 so they play over them, and all clips play at 0.8 speed. A new
 * dance is ignored while isPerformingMove is set; BalletScoreManager sets that flag and clears it
 * after DanceClipTime. DanceClipTime reports the length of the clip started last.
 */
using UnityEngine;


public class PlayerAnimationScript : MonoBehaviour
{
	public static 	PlayerAnimationScript instance ;
	/// <summary>
	/// Holds the name last passed to PlayAnimation. DanceClipTime reads it.
	/// </summary>
	internal string currentAnimation; 	
	internal bool isPerformingMove;
	
	internal string spinAnimation1 = "Spin01";
	internal string spinAnimation2 = "Spin02";
	internal string spinAnimation3 = "Spin03";
	
	internal string extendAnimation1 = "Extend01";
	internal string extendAnimation2 = "Extend02";
	internal string extendAnimation3 = "Extend03";
	
	internal string jumpAnimation1 = "Jump01";
	internal string jumpAnimation2 = "Jump02";
	internal string jumpAnimation3 = "Jump03";
	
	internal string moveAnimation1 = "Move01";
	internal string moveAnimation2 = "Move02";
	internal string moveAnimation3 = "Move03";
	
	internal string walkAnimation = "Walk";
	internal string idleAnimation = "Idle";
	
	float animationSpeed = 0.8f;

    void Awake()
	{
		instance = this;
	}
	
	void Start()
    {
		// Every named clip must exist on the Animation component. If one is missing, the indexer
		// returns null and these lines throw.
		animation[idleAnimation].wrapMode =  WrapMode.Loop;
		animation[idleAnimation].speed = animationSpeed;
		PlayAnimation(idleAnimation);
		
		animation[walkAnimation].wrapMode =  WrapMode.Loop;
		animation[walkAnimation].speed = animationSpeed;	

	
			
		// Play uses StopSameLayer by default, so a layer 3 dance does not stop the layer 0 loop,
		// which shows again once the dance ends.
		animation[spinAnimation1].layer = 3;
		animation[spinAnimation2].layer = 3;
	
		animation[spinAnimation3].layer = 3;
		
		animation[extendAnimation1].layer = 3;
		animation[extendAnimation2].layer = 3;
		animation[extendAnimation3].layer = 3;
						
		animation[jumpAnimation1].layer = 3 ;
		animation[jumpAnimation2].layer = 3 ;
		animation[jumpAnimation3].layer = 3;
		
		animation[moveAnimation1].layer = 3;
		animation[moveAnimation2].layer = 3;
		animation[moveAnimation3].layer = 3;
	
		animation[spinAnimation1].speed = animationSpeed;
		animation[spinAnimation2].speed = animationSpeed;
		animation[spinAnimation3].speed = animationSpeed;
	
		animation[extendAnimation1].speed = animationSpeed;
		animation[extendAnimation2].speed = animationSpeed;
		animation[extendAnimation3].speed = animationSpeed;
		
		animation[jumpAnimation1].speed = animationSpeed;
		animation[jumpAnimation2].speed = animationSpeed;
	    animation[jumpAnimation3].speed = animationSpeed;
	
	    animation[moveAnimation1].speed = animationSpeed;
		animation[moveAnimation2].speed = animationSpeed;
		animation[moveAnimation3].speed = animationSpeed;
			
	}
		
	internal void WalkAnimation()
	{
		PlayAnimation(walkAnimation);
	}
	
	internal void IdleAnimation()
	{
		PlayAnimation(idleAnimation);
	}

	internal void DanceMoves(string animName)
	{		       
		// isPerformingMove is cleared only by BalletScoreManager.FinishMove.
		if(isPerformingMove)
			return;
	
		PlayAnimation(animName);

        // In tutorial mode, every accepted dance move also advances the tutorial.
        if (TutorialBallet.instance != null && Game.isTutorialOn)
        {
            TutorialBallet.instance.StuntButtonsClicked();
        }
    }
	
	void PlayAnimation(string animationName, int danceID)
	{		
		currentAnimation = animationName;
		animation.Play(animationName);
	}
	
	void PlayAnimation(string animationName)
	{
		currentAnimation = animationName;
		animation.Play(animationName);
	}

    internal float DanceClipTime
    {
        get
        {
            // This is clip.length in seconds and ignores the 0.8 playback speed. Example: a
            // 2-second clip reports 2, though it plays for 2.5.
            return animation[currentAnimation].clip.length;
        }
    }
}
