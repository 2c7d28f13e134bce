/*
 * Ids of the quiz check buttons, as QuizGUI.ShowCheckButton reads them: the test question's
 * check button and the association question's.
 */
public static class CheckQuizButton
{
	public const int BUTTON_CHECK = 1;
	public const int BUTTON_CHECK_ASOCIATION = 2;
}
