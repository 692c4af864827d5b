using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level being played: its board of GridSize x GridSize cells and the moves made on it.
/// </summary>
public class KuroGame : MonoBehaviour {

	public static KuroGame Instance;

	// The player's gems.
	public static int hintCount;
	// Set by the level loading.
	public static int GridSize;

	public float timeElapsed;
	public float timeElapsedSinceBoardChanged;
	// Set by the puzzle rules.
	public bool puzzleSolved;

	public int[,] board;

	// Each move as { row, column, value before the move }.
	Stack<int[]> moves = new Stack<int[]> ();

	void Awake () {
		Instance = this;
		board = new int[GridSize, GridSize];
	}

	void Update () {
		timeElapsed += Time.deltaTime;
		timeElapsedSinceBoardChanged += Time.deltaTime;
	}

	public void SetCell (int row, int column, int value) {
		moves.Push (new int[] { row, column, board [row, column] });
		board [row, column] = value;
		timeElapsedSinceBoardChanged = 0;
	}

	/// <summary>
	/// Takes back every move, the last one first.
	/// </summary>
	public void UndoAll () {
		while (moves.Count > 0) {
			int[] move = moves.Pop ();
			board [move [0], move [1]] = move [2];
		}
		timeElapsedSinceBoardChanged = 0;
	}
}
