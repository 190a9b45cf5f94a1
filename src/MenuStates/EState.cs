using UnityEngine;

namespace MenuStates {
	/// <summary>
	/// Determines which menu state the main menu is in
	/// </summary>
	public enum EState {
		/// <summary>
		/// Values start at 1, so the default value 0 matches no state.
		/// </summary>
		MainMenu = 1,
		Play = 2,
		Credits = 3
	}
}
