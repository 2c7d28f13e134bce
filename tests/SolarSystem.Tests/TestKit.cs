using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using SolarSystem.Host;
using UnityEngine;

// Tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Resets what a new start of the app resets: the engine's state, and the static fields of the app's
/// scripts and of the libraries beside it, back to their initial values.
/// </summary>
public static class TestKit
{
	static readonly string[] assemblies = { "SolarSystem", "NGUI", "Vuforia", "Plugins" };

	// AchieveManager's initializer looks its popup up in the scene: a test runs it with InitStatics
	// once the scene holds /UI Root/Camera/AchievementGUI.
	static readonly Type[] sceneBound = { typeof(AchieveManager) };

	public static void Reset()
	{
		EngineHost.Reset();
		Vuforia.VuforiaHost.Reset();
		UICamera.ResetState();
		foreach (string name in assemblies)
			foreach (Type t in Assembly.Load(name).GetTypes())
			{
				if (t.ContainsGenericParameters || Array.IndexOf(sceneBound, t) >= 0) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				InitStatics(t);
			}
	}

	/// <summary>A device culture that writes numbers as 1.234,5.</summary>
	public static System.Globalization.CultureInfo DecimalComma
	{
		get
		{
			var c = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
			(c.NumberFormat.NumberDecimalSeparator, c.NumberFormat.NumberGroupSeparator) = (",", ".");
			return c;
		}
	}

	/// <summary>Runs the type's static initializer again (reflection's Invoke would not re-run it).</summary>
	public static void InitStatics(Type t)
	{
		if (t.TypeInitializer == null) return;
		var run = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
		ILGenerator il = run.GetILGenerator();
		il.Emit(OpCodes.Call, t.TypeInitializer);
		il.Emit(OpCodes.Ret);
		((Action)run.CreateDelegate(typeof(Action)))();
	}
}

/// <summary>Base of the tests that run the app: each starts from a reset engine.</summary>
public abstract class AppTest
{
	protected AppTest() { TestKit.Reset(); }

	/// <summary>
	/// Starts the app as the host does: its scenes from scene 0, frames until the main menu shows (updateLauncher: scene 0
	/// is the update prompt, which waits for the user).
	/// </summary>
	protected static void StartApp(bool updateLauncher = false)
	{
		AppScenes.Register(updateLauncher);
		EngineHost.LoadScene(0);
		EngineHost.RunFor(3f);
		if (!updateLauncher) TestKit.InitStatics(typeof(AchieveManager));
	}

	/// <summary>
	/// The app's next start with the same data folder: it quits as a user quits it (Application.Quit writes the
	/// PlayerPrefs), then everything is fresh but the folder. StartApp follows.
	/// </summary>
	protected static void Restart()
	{
		Application.Quit();
		string folder = EngineHost.DataFolder;
		TestKit.Reset();
		EngineHost.DataFolder = folder;
	}

	/// <summary>Nothing logged as an error or an exception.</summary>
	protected static void NoErrors() => Assert.False(EngineHost.Log.Any(e => e.Type == LogType.Error || e.Type == LogType.Exception), string.Join("\n", EngineHost.Log));

	/// <summary>A key's text in the current language, from the general sheet unless another is named.</summary>
	protected static string Sheet(string key, string sheet = "SolarySystemGeneral") => Language.Get(key, sheet);

	/// <summary>The achievement popup's text.</summary>
	protected static string PopupText => Text(Child(GameObject.Find("/UI Root/Camera/AchievementGUI"), "achivement_label"));

	/// <summary>The seconds of a "mm:ss" clock.</summary>
	protected static int Seconds(string mmss) => int.Parse(mmss.Substring(0, 2)) * 60 + int.Parse(mmss.Substring(3));

	/// <summary>The texts of the labels on screen.</summary>
	protected static string[] ShownTexts() => UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.isVisible && l.text != "").Select(l => l.text).ToArray();

	/// <summary>Typed commands, each run as the host runs it (Program.Run); each must find what it names.</summary>
	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.True(Program.Run(c), c + ": nothing such on the screen");
	}

	/// <summary>The first object called name below root.</summary>
	protected static GameObject Child(Component root, string name) => root.transform.FindChildByName(name).gameObject;
	protected static GameObject Child(GameObject root, string name) => Child(root.transform, name);

	protected static string Text(GameObject label) => label.GetComponent<UILabel>().text;

	/// <summary>A user's tap on go, which must take it.</summary>
	protected static void Tap(GameObject go) => Assert.True(UICamera.Tap(go), go.name + " cannot be tapped");
}
