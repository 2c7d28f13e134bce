using System.Linq;
using SolarSystem.Host;
using UnityEngine;

// The achievements room and achievement progress, each reached from the main menu.
public class AchievementTests : AppTest
{
	static Transform Room(string path) => GameObject.Find("/Systems/SpaceKidRoom").transform.Find(path);
	static GameObject Menu(string name) => Child(ExerciseTests.Screen("MenuRoom"), name);
	static string Balloon => Menu("BallonRoom").activeSelf ? Text(Menu("DescBallonRoom")) : null;
	static string[] Shown() => ExerciseScreens.RoomObjects.Where(n => Room("KidRoom/UnblockObjects/" + n).gameObject.activeSelf).ToArray();

	[Fact]
	public void Room_shows_unlocked_toys_and_placeholders_the_robot_comes_and_goes_and_the_camera_pans_within_limits()
	{
		// Progress saved before: the table, a best quiz of 65 %, the Earth gold insignia; the robot not met yet.
		PlayerPrefs.SetString("TableCentral", "firstShow");
		PlayerPrefs.SetFloat("PercentQuiz", 65);
		PlayerPrefs.SetInt("achieveEarthGold", 0);
		PlayerPrefs.SetInt("firstShowRobot", 1);
		PlayerPrefs.SetInt("firstSolarSystemInit", 1);
		StartApp();
		Assert.DoesNotContain("BackRobot", Program.ScreenText());
		Do("AchivementsButton", "RoomButton", "wait 2.1");

		Transform blocks = Room("ParentListBlockObjects"), robot = Room("Robot"), cam = Room("CameraRoom"), kidRoom = Room("KidRoom");
		Assert.True(Menu("BackButton").activeSelf);
		Assert.False(Menu("BackRobot").activeSelf || Menu("BallonRoom").activeSelf);
		Assert.False(GameObject.Find("/UI Root/Camera").GetComponent<AudioListener>().enabled);
		Assert.Equal(new[] { "TableCentral", "RobotX15" }, Shown());
		Assert.Equal(ExerciseScreens.RoomObjects.Except(Shown()).OrderBy(n => n), blocks.Cast<Transform>().Select(t => t.name).OrderBy(n => n));
		Transform bed = blocks.Find("Bed"), bedToy = Room("KidRoom/UnblockObjects/Bed");
		Assert.Equal((bedToy.position.x, bedToy.position.z), (bed.position.x, bed.position.z));
		Assert.InRange(Vector3.Angle(bed.forward, cam.position - bed.position), 0, 1);
		Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(i => Room("KidRoom/UnblockObjects/RobotX15/Robotx15.state" + i).gameObject.activeSelf));
		Assert.True(robot.Find("AchieveEarthGold/achieve").gameObject.activeSelf && !robot.Find("AchieveEarthGold/null").gameObject.activeSelf);
		Assert.True(robot.Find("AchieveMoonGold/null").gameObject.activeSelf && !robot.Find("AchieveMoonGold/achieve").gameObject.activeSelf);

		// A touched toy tells about itself for 2.5 s.
		Do("drag RobotX15");
		Assert.Equal("The robot X15: your quiz results build it.", Balloon);
		Do("wait 2.6");
		Assert.Null(Balloon);

		// The touched robot walks up to the camera and greets once; back sends it home, the room stays.
		Do("drag /Systems/SpaceKidRoom/Robot", "wait 2.5");
		Assert.True(Menu("BackRobot").activeSelf);
		Assert.InRange(Vector3.Distance(robot.position, Room("CameraTargetPoint").position), 0, 0.5f);
		Assert.Equal((Sheet("firstShowRobot"), 0), (Balloon, PlayerPrefs.GetInt("firstShowRobot")));
		Do("back", "wait 2.5");
		Assert.False(Menu("BackRobot").activeSelf);
		Assert.InRange(Vector3.Distance(robot.position, Room("OriginalPoint").position), 0, 0.3f);
		Assert.True(kidRoom.gameObject.activeInHierarchy);

		// Panning turns the room camera, up to 50 degrees up or down, 25 to the right and 7 to the left.
		Do("drag 20,0 1000,760", "drag 20,0 1000,760");
		Assert.InRange(Quaternion.Angle(Quaternion.Euler(50, -25, 0), cam.rotation), 0, 0.1f);
		Do("drag 1000,760 20,0", "drag 1000,760 20,0");
		Assert.InRange(Quaternion.Angle(Quaternion.Euler(-50, 7, 0), cam.rotation), 0, 0.1f);

		Do("BackButton");
		Assert.False(kidRoom.gameObject.activeInHierarchy);
		Assert.Equal(0, blocks.childCount);
		Assert.True(GameObject.Find("/UI Root/Camera").GetComponent<AudioListener>().enabled);
		Assert.True(ExerciseTests.Hub("RoomButton").activeSelf && ExerciseTests.Hub("ExercicesButton").activeSelf);
	}

	[Fact]
	public void Reading_tips_finishing_a_section_and_the_quiz_unlock_room_toys_and_tell_the_user()
	{
		StartApp();
		// Ten tips read in the Sun's screen unlock the pictures.
		Do("SunButton", "SunOption");
		for (int i = 1; i <= 9; i++) Do("tipBar2");
		Assert.Equal("", PopupText);
		Do("tipBar2");
		Assert.Equal((Sheet("achieveBallonPicturesunlocked"), 10), (PopupText, PlayerPrefs.GetInt("totalTips")));

		// The Sun section is complete once both its parts are seen, whatever the number of visits.
		Do("infoBar2", "back", "infoBar2", "back", "back", "back", "OrbitsOption");
		Assert.False(PlayerPrefs.HasKey("TableCentral"));
		Do("infoBar2");
		Assert.Equal(Sheet("achieveBallonTableCentralunlocked"), PopupText);

		// A quiz with 4 of 5 right completes the robot; the room shows all three.
		Do("back", "back", "back", "AchivementsButton", "ExercicesButton", "wait 2.1", "StartQuizButton");
		ExerciseTests.Play(4);
		Assert.Equal(Sheet("robotState3Achievement"), PopupText);
		Do("NewButton", "back", "RoomButton", "wait 2.1");
		Assert.Equal(new[] { "TableCentral", "Pictures", "RobotX15" }, Shown());
		Assert.True(Room("KidRoom/UnblockObjects/RobotX15/Robotx15.state3").gameObject.activeSelf);
	}

	[Fact]
	public void The_Moon_section_is_complete_once_its_own_features_are_read_not_the_Earths()
	{
		StartApp();
		Do("EarthButton", "wait 1", "EarthOption", "InfoEarthButtonButton", "infoBar2", "back", "back", "back", "MoonButton", "PhasesOption", "InfoMoonButtonButton",
			"infoBar2", "back", "back", "TidesOption", "infoBar2", "back", "back", "EclipsesOption", "infoBar2", "back", "back");
		Assert.Equal(0, AchieveManager.getSectionProgress(AchieveManager.Section.Moon_Section));
		Do("MoonOption", "infoBar2");
		Assert.Equal((Sheet("achieveBallonSpaceShipunlocked"), 1), (PopupText, AchieveManager.getSectionProgress(AchieveManager.Section.Moon_Section)));
	}
}
