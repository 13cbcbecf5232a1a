using UnityEngine;

/// <summary>
/// The menu screen that UI_Playing shows; Escape goes back from it.
/// </summary>
public enum currentScene {
	main,
	quit,
	set,
	help,
	levelChoose,
	selectCountry,
	selectOpponent
}
