using System;

/// <summary>
/// How a level ends. InGameUI listens to both while it is enabled.
/// </summary>
public class GameEvents
{
	public static EventHandler OnGameOver, OnGameComplete;
}
