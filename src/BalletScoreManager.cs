/*
 * Scores the current act from dance moves. It fills the score bar and reveals up to three medal
 * stars as the thresholds from BalletGameController are crossed. ComputeScore locks out further
 * moves by setting PlayerAnimationScript.isPerformingMove, and FinishMove clears it after the clip
 * length, then restarts the player's idle polling. IdlePenaltyScore takes score away while the
 * player is idle but never drops below the last medal reached.
 */
using UnityEngine;

public class BalletScoreManager : MonoBehaviour
{	
	public static 	BalletScoreManager instance;
	/// <summary>
	/// Has one flag per button ID and is sized to 12 in Start. A buttonID outside 0 to 11 throws an
	/// index error.
	/// </summary>
	public bool[]	movePerformed;
	public UIProgressBar scorebar;
	public float	currentActScore;
	public int 	starsEarned;
	
	private bool	bronzeEffectShown;
	private bool 	silverEffectShown;
	private bool 	goldEffectShown;
	
	public GameObject 	star1;
	public GameObject 	star2;
	public GameObject	star3;
	
	public ParticleEmitter starParticle1;
	public ParticleEmitter starParticle2;	
	public ParticleEmitter starParticle3;
	
	/// <summary>
	/// This is the floor for the idle penalty. It stays 0 until bronze is reached, then becomes
	/// each newly reached threshold.
	/// </summary>
	private float minScore;

    private float uniqueMoveBonus = 0.5f;
    
	void Awake()
	{
		instance = this;
	}
	
	void Start()
    {
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		
		starParticle1.emit = false;
    	starParticle2.emit = false;
    	starParticle3.emit = false;
    		
		movePerformed = new bool[12]; 
		scorebar.value = 0;
	}
		
	internal void ComputeScore(int buttonID, float moveScore, PlayerMovementScript.PlayerState pState)
	{		
		bool sequenceMove = (pState == PlayerMovementScript.PlayerState.Moving);
		if((Game.gameState == Game.GameState.Finish)||(PlayerAnimationScript.instance.isPerformingMove))
			return;

		PlayerAnimationScript.instance.isPerformingMove = true;
		PlayerMovementScript.instance.CancelInvoke("PlayerIsIdle");
				
		// Example: a move worth 1.0, done while moving and used for the first time this act, adds
		// 1.0 + 0.1 + 0.5 = 1.6.
		float sqScore = (sequenceMove) ? 0.1f : 0.0f;
		currentActScore += moveScore + sqScore;

        if (movePerformed[buttonID] == false)
		{    			
			currentActScore += uniqueMoveBonus;
			movePerformed[buttonID] = true;
		}
		
		// The bar fraction can go past 1 once the score goes past the act maximum.
		scorebar.value = currentActScore/BalletGameController.instance.maxScoreInCurrentAct;
				
		// The three checks are independent. A single move that crosses both bronze and silver
		// plays both effects and leaves starsEarned at 2. Each effect fires once per act.
		if(currentActScore >= BalletGameController.instance.scoreToGetBronze && bronzeEffectShown == false)
		{
			minScore = BalletGameController.instance.scoreToGetBronze;
			bronzeEffectShown = true;			
			starParticle1.emit = true;
			star1.SetActive(true);
			SoundFxManager.instance.starEnterSound.Play();
			SoundFxManager.instance.levelClearSound.PlayDelayed(0.5f);
			starsEarned = 1;
		}
		
		if(currentActScore >= BalletGameController.instance.scoreToGetSilver && silverEffectShown == false)
		{
			minScore = BalletGameController.instance.scoreToGetSilver;
			silverEffectShown = true;
			starParticle2.emit = true;
			star2.SetActive(true);
			SoundFxManager.instance.starEnterSound.Play();
			SoundFxManager.instance.levelClearSound.PlayDelayed(0.5f);
			starsEarned = 2;
		}
		
		if(currentActScore >= BalletGameController.instance.scoreToGetGold && goldEffectShown == false)
		{
			minScore = BalletGameController.instance.scoreToGetGold;
			goldEffectShown = true;
			starParticle3.emit = true;
			star3.SetActive(true);
			SoundFxManager.instance.starEnterSound.Play();
			SoundFxManager.instance.levelClearSound.PlayDelayed(0.5f);
			starsEarned = 3;
		}		
		
		// The lock is held for the clip length of the animation PlayerAnimationScript is now
		// playing.
		Invoke("FinishMove",PlayerAnimationScript.instance.DanceClipTime);		
	}
	
	internal void IdlePenaltyScore()
	{
		if(Game.gameState != Game.GameState.Playing || Game.isTutorialOn)
			return;
					
		// Example: with a score of 5.1 and minScore 5, the result is 4.9, which is clamped to 5,
		// so a medal already earned is never lost.
		currentActScore = currentActScore - 0.2f;
		currentActScore = Mathf.Max(minScore, currentActScore);
				
		scorebar.value = currentActScore/BalletGameController.instance.maxScoreInCurrentAct;		
	}
	
	void FinishMove()
	{		
		PlayerAnimationScript.instance.isPerformingMove = false;		
		// Idle checks repeat every second, starting 1 second from now. ComputeScore cancels them
		// when the next move begins.
		PlayerMovementScript.instance.InvokeRepeating("PlayerIsIdle",1f,1f);       
	}
}
