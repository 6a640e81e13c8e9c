using UnityEngine;

public class BalletMovesButton : MonoBehaviour
{
	// Index in BalletScoreManager.movePerformed, 0..11.
	public int buttonID;
	// One of PlayerAnimationScript's dance clips, "Spin01" to "Move03".
	public string animationName;
	public float moveScore = 1f;
	// Premium moves need the moves purchase or the full version.
	public bool isPremiumMove;
	public GameObject lockIcon;

	bool isLocked;

	// Also called by MoveButtonsManager.Refresh after a purchase.
	public void Start()
	{
		isLocked = isPremiumMove && Game.isMovesPurchased == 0 && Game.isEverythingUnlocked == 0;
		lockIcon.SetActive(isLocked);
	}

	void OnClick()
	{
		if(Game.gameState != Game.GameState.Playing)
			return;

		if(isLocked)
		{
			GameplayUIController.instance.ShowPurchaseMovesScreen();
			return;
		}

		PlayerAnimationScript.instance.DanceMoves(animationName);
		BalletScoreManager.instance.ComputeScore(buttonID, moveScore, PlayerMovementScript.instance.playerState);
		// A move made before the next idle check counts as a sequence.
		PlayerMovementScript.instance.playerState = PlayerMovementScript.PlayerState.Moving;
	}
}
