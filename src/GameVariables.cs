public static class GameVariables
{
	// The act's length in seconds; practice and program select change it.
	public static int gamePlayDuration = 60;

	// What a minute of steady dancing scores on each stage 0..8; an act's maximum is this times
	// gamePlayDuration / 60.
	public static int[] maxScoreInStages = {50, 50, 50, 55, 55, 55, 60, 60, 60};

	// Fractions of the act's maximum. With every move button's moveScore at 1, a move in sequence
	// gives 1 + 0.1 and each move's first use another 0.5. A move locks for its clip (about 1 s),
	// so tapping a new move as each one ends makes 50 moves in 60 s even at 1.2 s a move:
	// 50 + 49 * 0.1 + 6 * 0.5 (six free moves) = 57.9, above gold on the hardest stage
	// (60 * 0.8 = 48; 55.4 even with one free move). Bronze there is 24 and 20 on stage 1, which
	// take 20 and 16 steady moves, and every idle second costs 0.2.
	public static float sliderValueToGetBronze = 0.4f;
	public static float sliderValueToGetSilver = 0.6f;
	public static float sliderValueToGetGold = 0.8f;

	public static string[] actPassMessages = {"Bravo! What a performance!", "The judges loved your dance!", "Wonderful! Take a bow!"};
	public static string[] actFailMessages = {"Keep practicing, you can do it!", "So close! Try again.", "Dance more moves to win a star!"};

	public static string storeURL = "https://play.google.com/store/apps/details?id=com.selterex.ballet";
}
