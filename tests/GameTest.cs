using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine anew with the example's scenes and no PlayerPrefs, and sees the log.
/// </summary>
public abstract class GameTest
{
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Program.RegisterScenes();
		Application.logMessageReceived += (condition, stackTrace, type) => log.Add(condition);
	}

	protected int Count(string line)
	{
		return log.Count(l => l == line);
	}
}
