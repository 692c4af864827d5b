using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static singletons and the stand-in engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new copy of the example's scene, with nothing saved.</summary>
public abstract class SceneTest {
	protected SceneTest() {
		Build();
	}

	protected static void Build(int width = 1080, int height = 1920) {
		Engine.Objects.Clear();
		PlayerPrefs.DeleteAll();
		RemoteSettingsController.Instance = null;
		KuroGame.hintCount = 0;
		Screen.width = width;
		Screen.height = height;
		Program.BuildScene();
	}

	protected static T Find<T>() where T : Component {
		return (T)Program.Find(typeof(T));
	}

	protected static List<GameEventArg> Listen(string eventName) {
		List<GameEventArg> fired = new List<GameEventArg>();
		EventManager.StartListening(eventName, fired.Add);
		return fired;
	}

	/// <summary>What the action prints, where the stand-in services report.</summary>
	protected static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
