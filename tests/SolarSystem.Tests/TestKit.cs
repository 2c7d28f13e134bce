using System;
using System.Reflection;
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

	public static void Reset()
	{
		EngineHost.Reset();
		Vuforia.VuforiaHost.Reset();
		foreach (string name in assemblies)
			foreach (Type t in Assembly.Load(name).GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				t.TypeInitializer?.Invoke(null, null);
			}
	}
}

/// <summary>Base of the tests that run the app: each starts from a reset engine.</summary>
public abstract class AppTest
{
	protected AppTest() { TestKit.Reset(); }
}
