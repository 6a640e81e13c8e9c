/*
 * Walks the player through a four-text tutorial that is shown only when Game.isTutorialOn, moving
 * on one text per StuntButtonsClicked call; past the last text it hides itself, starts the
 * tutorial clock and saves the tutorial as played.
 */
using UnityEngine;

public class TutorialBallet : MonoBehaviour
{
	public static TutorialBallet instance;
	public UILabel tutorialLabel;

	string[] steps =
	{
		"Tap a move button to dance!",
		"Well done! Now try another move.",
		"Tap a new move as soon as one ends for a bonus!",
		"Great! One more move and the clock starts."
	};
	int currentStep;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		currentStep = 0;
		tutorialLabel.text = steps[currentStep];
		gameObject.SetActive(Game.isTutorialOn);
	}

	internal void StuntButtonsClicked()
	{
		currentStep++;
		// The fourth call reaches currentStep 4 and ends the tutorial.
		if(currentStep < steps.Length)
		{
			tutorialLabel.text = steps[currentStep];
			SoundFxManager.instance.tutorialTextChangeSound.Play();
			return;
		}

		// Tutorial done: the clock starts and the next act is a normal one.
		gameObject.SetActive(false);
		BalletTimeManager.instance.StartUpdatingTimeInTutorial();
		Game.isTutorialPlayed = 1;
		Game.isTutorialOn = false;
		Game.SaveGameSettings();
	}
}
