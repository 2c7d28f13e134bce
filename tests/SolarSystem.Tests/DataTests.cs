using System.Linq;
using UnityEngine;

// J33: the data caches filled from the shipped files, read in the current language.
public class DataTests : AppTest
{
	[Fact]
	public void Caches_give_bodies_questions_and_statements_in_the_current_language()
	{
		SolarSystemData.CacheDataAndInstantiation("Celest_data");
		CelestBody earth = SolarSystemData.GetCelestByID("Earth");
		Assert.Equal(CelestBody.CelesteTypeEnum.SolidPlanet, earth.CelesteType);
		Assert.Equal((6371f, 365, 1), (earth.RadiusKM, earth.OrbitalPeriodDays, earth.NumberSatellites));
		Assert.Equal(23.44f, earth.AxialTilt, 2);
		Language.SwitchLanguage(LanguageCode.EN);
		Assert.Equal("Earth", earth.NameCelestBody);
		Language.SwitchLanguage(LanguageCode.ES);
		Assert.Equal("Tierra", earth.NameCelestBody);
		Assert.NotEqual("", earth.Description);

		ExerciseData.CacheTestExercise();
		Assert.All(new[] { TestExercise.LevelTest.EASY, TestExercise.LevelTest.MEDIUM, TestExercise.LevelTest.HARD },
			level => Assert.True(ExerciseData.ListTestExercises.Count(e => e.Level == level) >= 15));
		TestExercise q = ExerciseData.ListTestExercises.First(e => e.IdQuestion == "E_sunkind");
		q.ShuffleAnswers();
		string[] answers = { q.AnswerA, q.AnswerB, q.AnswerC, q.AnswerD };
		Assert.Equal("Una estrella", answers["ABCD".IndexOf(q.AnswerCorrect)]);
		Assert.Equal(new[] { "Un cometa", "Un planeta", "Un satélite", "Una estrella" }, answers.OrderBy(a => a));

		ExerciseData.CacheTrueFalseExercise();
		Assert.True(ExerciseData.ListTrueFalseExercise.Count >= 15);
		Assert.Contains(ExerciseData.ListTrueFalseExercise, e => !e.IsTrue && e.Question != "");
		Assert.Contains(ExerciseData.ListTrueFalseExercise, e => e.IsTrue && e.Question != "");
	}

	[Fact]
	public void Csv_rows_keep_quoted_commas_and_the_header_stays_out_of_the_keys()
	{
		var rows = MatrixParserCSV.Parse("key,EN\r\na,\"one, two\"\r\nb,\"say \"\"hi\"\"\"\n");
		Assert.Equal(new[] { "one, two", "say \"hi\"" }, rows.Skip(1).Select(r => r[1]));
		MatrixParserCSV.Instance.file = "EX_TrueFalse";
		Assert.Equal("tf01_T", ((System.Collections.Generic.List<string>)MatrixParserCSV.Instance.getRowsKeys())[0]);
		Assert.DoesNotContain("field", (System.Collections.Generic.List<string>)new MatrixParserCSV { file = "Celest_data" }.getColumsKeys());
	}

	[Fact]
	public void Language_gives_empty_text_for_unknown_keys_and_keeps_the_choice_for_the_next_start()
	{
		Assert.True(Language.SwitchLanguage("AR"));
		Assert.False(Language.SwitchLanguage("XX"));
		Assert.Equal("", Language.Get("no_such_key", "General"));
		EngineHost.Reset(keepData: true);
		Assert.Equal(LanguageCode.AR, Language.CurrentLanguage());
	}
}
