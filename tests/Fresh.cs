using System.Reflection;
using UnityEngine;
using Xunit;

// GameManager.instance, StatValidater.Instance and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Fresh
{
	// The example's scene on a new save holding only the given levels, with no stat factors left
	// from another test.
	public static Scene Scene(params (string key, int lv)[] saved)
	{
		PlayerPrefs.DeleteAll();
		foreach ((string key, int lv) in saved)
			PlayerPrefs.SetInt(key, lv);
		typeof(StatValidater).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return global::Scene.Build();
	}

	public static string Run(this Scene scene, params string[] commands)
	{
		foreach (string command in commands)
			scene.Execute(command);
		return scene.Screen();
	}
}
