using UnityEngine;

/// <summary>
/// MissionPopupScript class.
/// this class handle the mission event
/// </summary>
public class MissionPopupScript : GUIItemsManager
{

    public GameObject _goGameMenu;          //Reference for gamemenu object
    public delegate void callBackDelegate();    //Delegate for call back
    public callBackDelegate callBack;           //Reference for callBack class object
	
	/// <summary>
    /// Start this instance.
    /// start function called in the first frame
    /// </summary>
    void Start()
    {
        Init();
    }

    /// <summary>
    /// Raises the selected event event.
    /// call on user selcted event
    /// </summary>
    /// <param name="item">
    /// Item.
    ///GUI object
    /// </param>
    public override void OnSelectedEvent(GUIItem item)
    {
		if(meState == eGUI_ITEMS_MANAGER_STATE.STANDBY)
		{

            Debug.Log("----- In Derived class event handle : " + item.name);
            //handle play btn click
            if (item.name == ("BtnPlay"))
            {
                // The callback is set before the score screen is loaded, so it is already there
                // when the exit animation finishes.
                callBack = new callBackDelegate(OnMissionCloseBtnClick);
                _screenManager.LoadScreen("ScorePopUpAdv");

            }
		}
	}

    /// <summary>
    /// Ons the exit animation completed.
    /// Callback function to go to next page after close animation page
    /// </summary>
    public override void OnExitAnimationCompleted()
    {
        // This runs only after a play click has set the callback.
        callBack();
    }

    /// <summary>
    /// Ons the mission close button click.
    /// handle the mission button event
    /// </summary>
    private void OnMissionCloseBtnClick()
    {
        // This forwards to the game menu's mission-close handler.
        _goGameMenu.GetComponent<GameMenuScript>().OnMissionCloseBtnClick();
    }
	
}
