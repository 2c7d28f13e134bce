using UnityEngine;

namespace SolarSystem.Host
{
	/// <summary>
	/// The app scene's shared overlays under "UI Root/Camera": the info panels, the loading screen, the achievement
	/// popup, the blocking popup, the toast and the debug panel; and the floating label's prefab.
	/// </summary>
	public static class ShellScreens
	{
		public static void Build(GameObject ui)
		{
			SceneKit.Screen<InfoGUI>(ui, "InfoGUI", "background", "descrip_panel:TweenScale", "descrip_panel/titleLabel:UILabel",
				"scroll_view_panel:UIPanel", "scroll_view_panel/descLabel:UILabel,BoxCollider", "container:UIWidget", "_scrollBar");
			SceneKit.Screen<SmallInfoGUI>(ui, "SmallInfoGUI", "descrip_panel:TweenScale", "descrip_panel/titleLabel:UILabel",
				"descrip_panel/descLabel:UILabel", "descrip_panel/separator", "container:UIWidget");
			SceneKit.Screen<LoadingScreenGUI>(ui, "LoadingScreenGUI", "RotateObject", "labelLoading:UILabel");
			// The achievement popup (AchieveManager's initializer finds it): hidden until an achievement shows it.
			SceneKit.Screen<AchivementGUI>(ui, "AchievementGUI", "achievement_panel:TweenPosition,TweenAlpha", "RobotSprite:UISprite", "achivement_label:UILabel").hide();
			SceneKit.Screen<PopupBlockGUI>(ui, "PopupBlockGUI", "TextLabel:UILabel", "Background:BoxCollider", "NoButtonPopup:UIWidget");
			// The toast's label and background are found by these names (ToastGUI.Awake); it waits faded out.
			ToastGUI toast = SceneKit.Screen<ToastGUI>(ui, "ToastGUI:TweenAlpha", "Label:UILabel", "Background:UISprite");
			toast.GetComponent<TweenAlpha>().enabled = false;
			toast.GetComponent<UIPanel>().alpha = 0;
			SceneKit.BuildScreen<DebugGUI>(ui, "Debug:UIPanel", "Background0/LabelDebug0:UILabel", "Background1/LabelDebug1:UILabel", "Background2/LabelDebug2:UILabel");
			// The floating label LabelActivity.newLabel loads: its sprite, the line's starts and end, its text and line.
			GameObject label = EngineHost.NewPrefab("FloatingLabel");
			SceneKit.Make(label, "lineStartLeft:UISprite", "lineStartRight:UISprite", "lineEnd:UISprite", "textLabel:UILabel", "lineRenderer:LineRenderer");
			label.AddComponent<UISprite>();
			label.AddComponent<FloatingLabel>();
			SceneKit.Wire(label);
			EngineHost.RegisterPrefab("FloatingLabel", label);
		}
	}
}
