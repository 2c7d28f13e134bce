using System;
using System.Collections.Generic;
using UnityEngine;

public class QuizManager 
{
	public enum ExerciceType
	{
		NONE,
		TEST,
		TRUEFALSE,
		ASOCIATION
	}

	public int MAX_TIME = 5 * 60;
	public int MIN_TIME = 1 * 90;

	public int MAX_EXERCICES = 15;
	public int MIN_EXERCICES = 5;
	public List<ExerciceType> questionListType;
	#region Private Parameters
	private static QuizManager instance = null;
	private int totalNumExercices;
	private int totalTime;
	private int spendTime;

	private int correctAnswers;
	private int incorrectAnswers;
	private int currentPoints;
	private float percentPoints;

	private List<int> indicesTestExercise;
	private int 	  indexCurrentTestExercise;

	private List<int>indicesTrueFalseExercise;
	private int 	 indexCurrentTrueFalseExercise;

	public List<AsociationQuizActivity.AsociationTypeQuestion> listAsociationExercises;
	private int 	 indexCurrentAsociationExercise;

	#endregion

	public static QuizManager GetInstance()
	{
		if(instance == null) 
		{
			instance = new QuizManager();
		}
		
		return instance;
	}
	
	#region Getters && Setters

	/// <summary>
	/// Gets or sets the total number exercices.
	/// </summary>
	public int TotalNumExercices{ 
		set{totalNumExercices = value;}
		get{return totalNumExercices;}
	}

	/// <summary>
	/// Gets or sets the total time in seconds.
	/// </summary>
	public int TotalTime{ 
		set{totalTime = value;}
		get{return totalTime;}
	}

	
	/// <summary>
	/// Gets or sets the total spend time in seconds.
	/// </summary>
	public int SpendTime{ 
		set{spendTime = value;}
		get{return spendTime;}
	}

	/// <summary>
	/// Gets the correct answers.
	/// </summary>
	public int CorrectAnswers{
		get{return correctAnswers;}
	}

	/// <summary>
	/// Gets the incorrect answers.
	/// </summary>
	public int IncorrectAnswers{
		get{return incorrectAnswers;}
	}

	/// <summary>
	/// Gets the points accumulated.
	/// </summary>
	public int Points{
		get{return currentPoints;}
	}

	/// <summary>
	/// Gets the percent points.
	/// </summary>
	public float PercentPoints{
		get{return percentPoints;}
	}

	public void ResetQuiz()
	{
		indexCurrentAsociationExercise 	= 0;
		indexCurrentTrueFalseExercise 	= 0;
		indexCurrentTestExercise 		= 0;
		correctAnswers 					= 0;
		incorrectAnswers 				= 0;
		currentPoints 					= 0;
		percentPoints 					= 0;
		spendTime 						= 0;
	}

	#endregion

	public void InitQuiz(int numberExercises, int time)
	{
		totalNumExercices = numberExercises;
		totalTime = time;

		questionListType = new List<ExerciceType>();

		// sacamos el numero de ejercicios en Association

		int numAssociation = (20 * numberExercises)/100;
		int numTrueFalse   = Mathf.CeilToInt((totalNumExercices-numAssociation)/2f);
		int numTest        = totalNumExercices - (numAssociation + numTrueFalse);

		ExerciceType[] listType = new ExerciceType[numberExercises];
		int counter = 0;
		for(int i = 0; i < numAssociation; i++)
		{
			listType[counter] = ExerciceType.ASOCIATION;
			counter++;
		}

		for(int i = 0; i < numTrueFalse; i++)
		{
			listType[counter] = ExerciceType.TRUEFALSE;
			counter++;
		}

		for(int i = 0; i < numTest; i++)
		{
			listType[counter] = ExerciceType.TEST;
			counter++;
		}

		questionListType = ListUtils.Shuffle(listType) as List<ExerciceType>;

		// Test
		indicesTestExercise = new List<int>();
		indicesTestExercise = ListUtils.Shuffle(ExerciseData.IndexTestExercises) as List<int>;
		indexCurrentTestExercise = 0;

		// TrueFalse
		indicesTrueFalseExercise = new List<int>();
		indicesTrueFalseExercise = ListUtils.Shuffle(ExerciseData.IndexTrueFalseExercises) as List<int>;
		indexCurrentTrueFalseExercise = 0;

		// Sacamos los ejercicios de Asociacion

		int[] associationTypeIds = {1,2,3,4,5,6};
		List<int> shuffledAssociationTypeIds = new List<int>();
		shuffledAssociationTypeIds = ListUtils.Shuffle(associationTypeIds) as List<int>;

		indexCurrentAsociationExercise = 0;
		listAsociationExercises = new List<AsociationQuizActivity.AsociationTypeQuestion>();
		for(int i = 0; i < numAssociation; i++)
		{
			listAsociationExercises.Add((AsociationQuizActivity.AsociationTypeQuestion)shuffledAssociationTypeIds[i]);
			Debug.Log(listAsociationExercises[i]);
		}

		correctAnswers 					= 0;
		incorrectAnswers 				= 0;
		currentPoints 					= 0;
		percentPoints 					= 0;
		spendTime 						= 0;
	}

	public TestExercise GetTestExercise()
	{
		TestExercise exercise = null;
		int index = indicesTestExercise[indexCurrentTestExercise];
		
		exercise = ExerciseData.ListTestExercises[index];
		
		// control de siguiente ejercicio
		if(indexCurrentTestExercise+1 < indicesTestExercise.Count) 
		{
			indexCurrentTestExercise ++;
		}
		else	// cogemos el primer ejercicio (reload)
		{
			indexCurrentTestExercise = 0;
		}

		if(exercise.Question == string.Empty)
		{
			Debug.LogError(" [WELLELOR ERROR!!] " + exercise.IdQuestion + " EMPTY TEST QUESTION ");
			Debug.LogError(" [WELLELOR ERROR!!] IdCorrectQuestion " + exercise.IdCorrectQuestion + " EMPTY TEST QUESTION ");
		}
		//mezclamos las respuestas
		exercise.ShuffleAnswers();
		
		return exercise;
	}
	
	public TrueFalseExercise GetTrueFalseExercise()
	{
		TrueFalseExercise exercise = null;
		int index = indicesTrueFalseExercise[indexCurrentTrueFalseExercise];
		
		exercise = ExerciseData.ListTrueFalseExercise[index];
		
		// control de siguiente ejercicio
		if(indexCurrentTrueFalseExercise+1 < indicesTrueFalseExercise.Count) 
		{
			indexCurrentTrueFalseExercise ++;
		}
		else	// cogemos el primer ejercicio (reload)
		{
			indexCurrentTrueFalseExercise = 0;
		}
		
		return exercise;
	}

	public AsociationQuizActivity.AsociationTypeQuestion GetAssociationExercise()
	{
		AsociationQuizActivity.AsociationTypeQuestion exercise = AsociationQuizActivity.AsociationTypeQuestion.None;

		exercise = listAsociationExercises[indexCurrentAsociationExercise];

		// control de siguiente ejercicio
		if(indexCurrentAsociationExercise + 1 < listAsociationExercises.Count) 
		{
			indexCurrentAsociationExercise ++;
		}
		else	// cogemos el primer ejercicio (reload)
		{
			indexCurrentAsociationExercise = 0;
		}

		return exercise;
	}

	/// <summary>
	/// Sets the result question.
	/// </summary>
	/// <param name="isCorrect">If set to <c>true</c> is correct.</param>
	/// <param name="time">Time.</param>
	public void SetResultQuestion(bool isCorrect, int time)
	{
		if(isCorrect)
		{
			correctAnswers ++;
			currentPoints += Point.getPoints(time);
		}
		else
		{
			incorrectAnswers ++;
		}

		int spTime = Mathf.Clamp(totalTime - time, 0, totalTime);
		
		spendTime   += spTime;
	}

	/// <summary>
	/// Gets the parse total time.
	/// </summary>
	/// <returns>The parse total time.</returns>
	public string GetParseTotalTime()
	{
		return ParseTime(totalTime);
	}

	/// <summary>
	/// Gets the parse spend time.
	/// </summary>
	/// <returns>The parse spend time.</returns>
	public string GetParseSpendTime()
	{
		return ParseTime(spendTime);
	}

	/// <summary>
	/// Parses the time.
	/// </summary>
	/// <returns>The time.</returns>
	/// <param name="time">Time.</param>
	public static string ParseTime(int time)
	{
		int minutes = time / 60;
		int seconds = time % 60;
		string minStr = minutes.ToString();
		if(minutes < 10) minStr = "0" + minutes.ToString();
		string secStr = seconds.ToString();
		if(seconds < 10) secStr = "0" + seconds.ToString();
		
		return minStr + ":" + secStr;
	}

	public string GetPercentQuiz()
	{
		percentPoints = (correctAnswers * 100)/totalNumExercices;
		return percentPoints.ToString() + "%";
	}
}
