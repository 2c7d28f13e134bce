/*
 * Holds one true/false statement. The second underscore part of its id, T or F, sets the expected
 * answer, and its text is looked up through Language.Get on the Ex_TrueFalse sheet.
 */
using UnityEngine;
using System;

/// <summary>
/// Class to save question for T or F Exercise
/// </summary>
public class TrueFalseExercise  
{
	private string idQuestion;
	private string question;
	private string sheet = "Ex_TrueFalse";
	private bool isTrue = true;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="text">Text to analyze to set T or F</param>
	public TrueFalseExercise (string text)
	{
		if(text != string.Empty){
			idQuestion = text;
			string[] split = text.Split('_');
			if(split != null && split.Length>=2){
				// "Q_F" gives false. Any other second part, or an id without an underscore, keeps
				// the default of true.
				if(split[1] == "T"){
					isTrue = true;
					return;
				}
				else if(split[1] == "F"){
					isTrue = false;
					return;
				}
		    }
		}	
 	}
	
	public string Question{
		get{
			if(idQuestion != string.Empty){
				return Language.Get(idQuestion,sheet);
			}
			return string.Empty;
		}
	}

	public bool IsTrue{
		get{return isTrue;}
	}
}
