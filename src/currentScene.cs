using UnityEngine;

/// <summary>
/// The menu screen that UI_Playing shows, or loading once a match is chosen; Escape goes back
/// from a menu screen.
/// </summary>
public enum currentScene {
	main,
	quit,
	set,
	help,
	levelChoose,
	selectCountry,
	selectOpponent,
	loading
}
