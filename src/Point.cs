/*
 * Scoring of a right quiz answer from the seconds left on the quiz countdown when it is given:
 * a base amount plus a bonus for every second left, so a faster answer earns more.
 */
public static class Point
{
	private const int BASE_POINTS = 100;
	private const int POINTS_PER_SECOND = 10;

	public static int getPoints(int secondsLeft)
	{
		if (secondsLeft < 0)
			secondsLeft = 0;
		return BASE_POINTS + secondsLeft * POINTS_PER_SECOND;
	}
}
