/*
 * Holds static settings kept across scenes while the game runs, namely mode, player count and race
 * length, plus fixed tag name strings.
 */
using UnityEngine;

public static class Game {

	public static EGameMode gameMode = EGameMode.Score;
	public static int playerCount = 1;
	public static int raceLength = 31;

	public enum EGameMode {
		Score = 1,
		Race = 2,
	}

	public struct Tags {
		public static string Signal { get { return "Signal"; } }
		public static string Satellite { get { return "Satellite"; } }
	}

}
