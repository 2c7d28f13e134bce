using System.Linq;
using UnityEngine;

// J27 achievements room, J28 achievement progress.
public class AchievementTests : ExerciseScene
{
	static void Touch(Camera cam, Transform thing) => Swipe(cam.WorldToScreenPoint(thing.position));

	[Fact]
	public void Room_shows_unlocked_toys_and_placeholders_the_robot_comes_and_goes_and_the_camera_pans_within_limits()
	{
		// Progress saved before: the table, a best quiz of 65 %, the Earth gold insignia; the robot not met yet.
		PlayerPrefs.SetString("TableCentral", "firstShow");
		PlayerPrefs.SetFloat("PercentQuiz", 65);
		PlayerPrefs.SetInt("achieveEarthGold", 0);
		PlayerPrefs.SetInt("firstShowRobot", 1);
		MenuExercicesGUI hub = BuildHub();
		GameObject room = BuildRoom();
		MenuRoomGUI menu = GameObject.Find("/UI Root/Camera/MenuRoom").GetComponent<MenuRoomGUI>();
		MenuExercicesActivity.instance.init();
		Tap(Child(hub, "RoomButton"));
		EngineHost.RunFor(2.1f);

		Transform toys = room.transform.Find("KidRoom/UnblockObjects"), blocks = room.transform.Find("ParentListBlockObjects"), robot = room.transform.Find("Robot");
		Camera cam = room.transform.Find("CameraRoom").GetComponent<Camera>();
		Assert.True(room.activeSelf && menu.BackButton.activeSelf);
		Assert.False(menu.BackRobot.activeSelf || menu.BallonRoom.activeSelf);
		Assert.False(ui.GetComponent<AudioListener>().enabled);
		Assert.Equal(new[] { "TableCentral", "RobotX15" }, RoomObjects.Where(n => toys.Find(n).gameObject.activeSelf));
		Assert.Equal(RoomObjects.Except(new[] { "TableCentral", "RobotX15" }).OrderBy(n => n), blocks.Cast<Transform>().Select(t => t.name).OrderBy(n => n));
		Transform bed = blocks.Find("Bed");
		Assert.Equal((toys.Find("Bed").position.x, toys.Find("Bed").position.z), (bed.position.x, bed.position.z));
		Assert.InRange(Vector3.Angle(bed.forward, cam.transform.position - bed.position), 0, 1);
		Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(i => toys.Find("RobotX15/Robotx15.state" + i).gameObject.activeSelf));
		Assert.True(robot.Find("AchieveEarthGold/achieve").gameObject.activeSelf && !robot.Find("AchieveEarthGold/null").gameObject.activeSelf);
		Assert.True(robot.Find("AchieveMoonGold/null").gameObject.activeSelf && !robot.Find("AchieveMoonGold/achieve").gameObject.activeSelf);

		// A touched toy tells about itself for 2.5 s.
		Touch(cam, toys.Find("TableCentral"));
		Assert.True(menu.BallonRoom.activeSelf);
		Assert.Equal(Sheet("achieveBallonTableCentral"), menu.DescBallonRoom.text);
		EngineHost.RunFor(2.6f);
		Assert.False(menu.BallonRoom.activeSelf);

		// The touched robot walks up to the camera and greets once; back sends it home, the room stays.
		Touch(cam, robot);
		RunUntil(() => menu.BackRobot.activeSelf, 5);
		Assert.InRange(Vector3.Distance(robot.position, room.transform.Find("CameraTargetPoint").position), 0, 0.5f);
		Assert.Equal(Sheet("firstShowRobot"), menu.DescBallonRoom.text);
		Assert.Equal(0, PlayerPrefs.GetInt("firstShowRobot"));
		Tap(menu.BackButton);
		Assert.False(menu.BackRobot.activeSelf);
		RunUntil(() => Vector3.Distance(robot.position, room.transform.Find("OriginalPoint").position) < 0.3f, 5);
		EngineHost.Frames(2);
		Assert.True(room.activeSelf);

		// Panning turns the room camera, up to 50 degrees up or down, 25 to the right and 7 to the left.
		Vector3 low = new Vector3(20, 20), high = new Vector3(1000, 740), step = new Vector3(1500, 1200);
		Swipe(low, low + step, low + 2 * step);
		Assert.InRange(Quaternion.Angle(Quaternion.Euler(50, -25, 0), cam.transform.rotation), 0, 0.1f);
		Swipe(high, high - step, high - 2 * step);
		Assert.InRange(Quaternion.Angle(Quaternion.Euler(-50, 7, 0), cam.transform.rotation), 0, 0.1f);

		Tap(menu.BackButton);
		EngineHost.Frame();
		Assert.False(room.activeSelf);
		Assert.Equal(0, blocks.childCount);
		Assert.True(ui.GetComponent<AudioListener>().enabled);
		Assert.True(Child(hub, "RoomButton").activeSelf && Child(hub, "ExercicesButton").activeSelf && !Child(hub, "QuizMenu").activeSelf);
	}

	[Fact]
	public void Reading_tips_and_finishing_a_section_unlock_room_toys_and_tell_the_user()
	{
		TipsManager tips = TipsManager.GetInstance();
		tips.InitTipsSection(TipsManager.SectionTip.Earth_Section);
		for (int i = 1; i <= 9; i++)
			Assert.NotEqual("", tips.GetTip());
		Assert.Equal("", PopupText);
		tips.GetTip();
		Assert.Equal(Sheet("achieveBallonPicturesunlocked"), PopupText);
		Assert.Equal(10, PlayerPrefs.GetInt("totalTips"));
		EngineHost.RunFor(4.6f);
		Assert.Equal(0f, popup.GetComponent<UIPanel>().alpha);

		// The Sun section is complete once both its parts are seen, whatever the number of visits.
		AchieveManager.saveSectionProgress(AchieveManager.Section.Sun_Section, "sun");
		AchieveManager.saveSectionProgress(AchieveManager.Section.Sun_Section, "sun");
		Assert.False(PlayerPrefs.HasKey("TableCentral"));
		Assert.Equal(0f, popup.GetComponent<UIPanel>().alpha);
		AchieveManager.saveSectionProgress(AchieveManager.Section.Sun_Section, "orbits");
		Assert.Equal(Sheet("achieveBallonTableCentralunlocked"), PopupText);
		Assert.Equal(1f, popup.GetComponent<UIPanel>().alpha);
		Assert.Equal(1, PlayerPrefs.GetInt("Sun_Section"));
		Assert.Equal(new[] { "TableCentral", "Pictures" }, AchieveManager.GetRoomObjectsList());
	}
}
