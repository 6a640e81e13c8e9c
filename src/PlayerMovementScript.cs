using UnityEngine;

public class PlayerMovementScript : MonoBehaviour
{
	public static PlayerMovementScript instance;

	public enum PlayerState
	{
		Idle,
		Moving
	}

	internal PlayerState playerState = PlayerState.Idle;

	float walkInTime = 2f;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// The dancer walks in first; the act and its clock start when she is on stage.
		PlayerAnimationScript.instance.WalkAnimation();
		Invoke("StartAct", walkInTime);
	}

	void StartAct()
	{
		PlayerAnimationScript.instance.IdleAnimation();
		BalletGameController.instance.StartGame();
		BalletTimeManager.instance.StartUpdatingTime();
		InvokeRepeating("PlayerIsIdle", 1f, 1f);
	}

	// Invoked every second without a move, here and by BalletScoreManager.FinishMove.
	void PlayerIsIdle()
	{
		playerState = PlayerState.Idle;
		PlayerAnimationScript.instance.IdleAnimation();
		BalletScoreManager.instance.IdlePenaltyScore();
	}

	internal void ActFinished()
	{
		PlayerAnimationScript.instance.IdleAnimation();
	}
}
