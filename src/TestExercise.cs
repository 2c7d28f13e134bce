/*
 * Holds one four-choice quiz question built from a text id whose first underscore-separated part
 * picks the difficulty and whose second part is a short id. Wrong-answer ids are added one at a
 * time and kept only when their own first part matches that short id. ShuffleAnswers needs at
 * least three of them: it puts the correct answer in a random slot from A to D. It looks up every
 * visible text, the question included, through Language.Get on the Ex_Test sheet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Class to save question for Exercise Test
/// </summary>
public class TestExercise
{
	public enum LevelTest
	{
		EASY,
		MEDIUM,
		HARD
	}
	
	private LevelTest level;
	private string idQuestion;
	private string idShortQuestion;
	private string question;
	private string idCorrectQuestion;
	private List<string> idWrongAnswers;
	private int numberWrongAnswers;
	/// <summary>
	/// Every Language.Get call in this class reads from this sheet.
	/// </summary>
	private string sheet = "Ex_Test";
	private string answerA = string.Empty;
	private string answerB = string.Empty;
	private string answerC = string.Empty;
	private string answerD = string.Empty;
	private string answerCorrect = string.Empty;
	
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="text">Text to analyze to set Question level</param>
	public TestExercise (string text)
	{
		// An id such as "M_12" gives MEDIUM and short id "12". A first part other than E, M or H
		// leaves level at its default, EASY. Text without an underscore leaves both level and
		// short id unset.
		if(text != string.Empty){
			idQuestion = text;
			string[] split = text.Split('_');
			if(split != null && split.Length >= 2){
				string level = split [0];
				if(level == "E"){
					this.level = LevelTest.EASY;
				}
				else if(level == "M"){
					this.level = LevelTest.MEDIUM;
				}
				else if(level == "H"){
					this.level = LevelTest.HARD;
				}
				idShortQuestion = split[1];
			}
		}
		idWrongAnswers = new List<string>();
	}

	public LevelTest Level{
		get{return level;}set{level = value;}
	}
	
	public string IdQuestion{
		get{return idQuestion;}set{idQuestion = value;}
	}
	
	public string Question{
		get{return Language.Get(idQuestion,sheet);}
	}
	
	public string IdCorrectQuestion{
		get{return idCorrectQuestion;}set{idCorrectQuestion = value;}
	}

	public string AnswerA{
		get{return answerA;}
	}
	
	public string AnswerB{
		get{return answerB;}
	}
	
	public string AnswerC{
		get{return answerC;}
	}
	
	public string AnswerD{
		get{return answerD;}
	}

	public string AnswerCorrect{
		get{return answerCorrect;}
	}

	public int NumberWrongAnswers{
		get{ return numberWrongAnswers;}
	}
	
	public bool AddWrongAnswer(string text){
		if(text != string.Empty){
			string[] split = text.Split('_');
			if(split != null && split.Length>=2){
				// With short id "12", "12_b" is kept and returns true, while "13_b" returns false
				// and is not stored.
				if(split[0] == idShortQuestion){	
					idWrongAnswers.Add(text);				
					numberWrongAnswers++;
					return true;
				}
				return false;
			}
			return false;
		}	
		return false;
	}
	
	/// <summary>
	/// Change the place were stay the correct answer
	/// also assign a text to each answer
	/// </summary>
	public void ShuffleAnswers(){
		// Range with int bounds excludes the upper bound, so random is 0 to 3, one value per slot.
		int random = UnityEngine.Random.Range(0,4);
		
		// Wrong answers fill the other three slots in list order. With random 2, C gets the
		// correct text and A, B and D get wrong answers 0, 1 and 2.
		switch(random){
		case 0:
		{
			answerA = Language.Get(idCorrectQuestion,sheet);
			// answerCorrect holds the slot letter, not the answer text.
			answerCorrect = "A";
			answerB = Language.Get(idWrongAnswers[0],sheet);
			answerC = Language.Get(idWrongAnswers[1],sheet);
			answerD = Language.Get(idWrongAnswers[2],sheet);
			break;
		}
		case 1:
		{
			answerB = Language.Get(idCorrectQuestion,sheet);
			answerCorrect = "B";		
			answerA = Language.Get(idWrongAnswers[0],sheet);
			answerC = Language.Get(idWrongAnswers[1],sheet);
			answerD = Language.Get(idWrongAnswers[2],sheet);
			break;
		}
		case 2:
		{
			answerC = Language.Get(idCorrectQuestion,sheet);
			answerCorrect = "C";	
			answerA = Language.Get(idWrongAnswers[0],sheet);
			answerB = Language.Get(idWrongAnswers[1],sheet);
			answerD = Language.Get(idWrongAnswers[2],sheet);
			break;
		}
		case 3:
		{
			answerD = Language.Get(idCorrectQuestion,sheet);
			answerCorrect = "D";
			answerA = Language.Get(idWrongAnswers[0],sheet);
			answerB = Language.Get(idWrongAnswers[1],sheet);
			answerC = Language.Get(idWrongAnswers[2],sheet);
			break;
		}
		}
	}
}
