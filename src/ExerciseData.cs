/*
 * Loads exercise definitions from CSV through MatrixParserCSV into static lists, each with an
 * array holding its exercises' positions. For tests, the row keys are read as a flat sequence: a
 * question id, then the correct answer id, then wrong answers for as long as
 * TestExercise.AddWrongAnswer accepts them.
 */
using System.Collections.Generic;

public static class ExerciseData
{
    public static List<TestExercise> ListTestExercises = new List<TestExercise>();
    public static int[] IndexTestExercises;

    public static List<TrueFalseExercise> ListTrueFalseExercise = new List<TrueFalseExercise>();
    public static int[] IndexTrueFalseExercises;

    public static void CacheTestExercise()
    {
        MatrixParserCSV.Instance.file = "EX_Test";
        List<string> listItem = MatrixParserCSV.Instance.getRowsKeys();

        int i = 0;
        // For example, with keys [q1, c1, w1, w2, q2, c2, ...], q1 starts an exercise, c1 is the
        // correct answer, and w1 and w2 are accepted. AddWrongAnswer rejects q2, which is not
        // consumed, so i moves past the two accepted keys and q2 starts the next exercise.
        while (i < listItem.Count)
        {
            TestExercise nEx = new TestExercise(listItem[i]);
            i++;
            nEx.IdCorrectQuestion = listItem[i];

            int count = 0;
            i++;
            for (int j = i; j < listItem.Count; j++)
            {
                if (nEx.AddWrongAnswer(listItem[j]))
                {
                    count++;
                }
                else
                {
                    break;
                }
            }
            ListTestExercises.Add(nEx);
            i += count;
        }

        IndexTestExercises = new int[ListTestExercises.Count];
        for (int j = 0; j < ListTestExercises.Count; j++)
        {
            IndexTestExercises[j] = j;
        }
    }

    public static void CacheTrueFalseExercise()
    {
        MatrixParserCSV.Instance.file = "EX_TrueFalse";
        List<string> listItem = MatrixParserCSV.Instance.getRowsKeys();
        IndexTrueFalseExercises = new int[listItem.Count];

        for (int i = 0; i < listItem.Count; i++)
        {
            ListTrueFalseExercise.Add(new TrueFalseExercise(listItem[i]));
            // Each entry equals its own position, one per exercise added in this loop.
            IndexTrueFalseExercises[i] = i;
        }
    }
}
