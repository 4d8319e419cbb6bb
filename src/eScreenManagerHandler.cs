/// <summary>
/// Indices of the screens in the gameplay ScreenManager's _GUIItmManagerArr.
/// </summary>
public enum eScreenManagerHandler
{
	PAUSE_PAGE,		// "PauseBtn", shown first
	PAUSE_POP,		// "PausePopUpAdv"
	SCORE_POP,		// "ScorePopUpAdv"
	LEVELUP_POP,	// "LevelUpPopUp"
	MISSION_POP,	// "MissionPopup"
	SAVE_ME_PAGE	// "SaveMeScreen"
}
