/// <summary>
/// State of a screen (GUIItemsManager), set by its ScreenManager. The screens name the
/// ready-for-taps state in five ways; they are one state.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE
{
	STATE_ENTERING,
	STATE_READY_FOR_INPUT,
	STANDBY = STATE_READY_FOR_INPUT,
	Active = STATE_READY_FOR_INPUT,
	STATE_ACTIVE = STATE_READY_FOR_INPUT,
	NORMAL = STATE_READY_FOR_INPUT,
	STATE_EXITING
}
