using UnityEngine;

namespace SolarSystem.Host
{
	/// <summary>
	/// The app scene's shared overlays under "UI Root/Camera": the info panels, the loading screen, the achievement
	/// popup, the toast, the blocking popup and the debug panel.
	/// </summary>
	public static class ShellScreens
	{
		public static void Build(GameObject ui)
		{
			Info(ui);
			SmallInfo(ui);
			SceneKit.Screen<LoadingScreenGUI>(ui, "LoadingScreenGUI", "RotateObject", "labelLoading:UILabel");
			AchievementPopup(ui);
			SceneKit.Screen<PopupBlockGUI>(ui, "PopupBlockGUI", "TextLabel:UILabel", "Background:BoxCollider", "NoButtonPopup:UIWidget");
			ToastGUI toast = SceneKit.Screen<ToastGUI>(ui, "ToastGUI:TweenAlpha", "Label:UILabel", "Background:UISprite");
			toast.GetComponent<TweenAlpha>().enabled = false;
			toast.GetComponent<UIPanel>().alpha = 0;
			SceneKit.BuildScreen<DebugGUI>(ui, "Debug:UIPanel", "Background0/LabelDebug0:UILabel", "Background1/LabelDebug1:UILabel", "Background2/LabelDebug2:UILabel");
		}

		public static InfoGUI Info(GameObject ui) => SceneKit.Screen<InfoGUI>(ui, "InfoGUI", "background", "descrip_panel:TweenScale", "descrip_panel/titleLabel:UILabel",
			"scroll_view_panel:UIPanel", "scroll_view_panel/descLabel:UILabel,BoxCollider", "container:UIWidget", "_scrollBar", "cam");

		public static SmallInfoGUI SmallInfo(GameObject ui) => SceneKit.Screen<SmallInfoGUI>(ui, "SmallInfoGUI", "descrip_panel:TweenScale", "descrip_panel/titleLabel:UILabel",
			"descrip_panel/descLabel:UILabel", "descrip_panel/separator", "container:UIWidget");

		/// <summary>The achievement popup (AchieveManager's initializer finds it).</summary>
		public static AchivementGUI AchievementPopup(GameObject ui) =>
			SceneKit.Screen<AchivementGUI>(ui, "AchievementGUI", "achievement_panel:TweenPosition,TweenAlpha", "RobotSprite:UISprite", "achivement_label:UILabel");
	}
}
