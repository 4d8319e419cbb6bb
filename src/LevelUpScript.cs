using UnityEngine;
/// <summary>
/// LevelUpScript class.
/// this class handle the levelup event
/// </summary>
public class LevelUpScript : GUIItemsManager {

    public GameObject _goGameMenu;                  //Reference for gamemenu object

    public delegate void callBackDelegate();        //Delegate for call back

    public callBackDelegate callBack;               //Reference for callBack class object

	public Texture2D[] textureRewards;				//Reference for reward valus texture
	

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
    /// GUI object
    /// </param>
    public override void OnSelectedEvent(GUIItem item)
    {
		// Clicks are handled only while the manager is on standby, so a click during an animation
		// is ignored.
		if(meState == eGUI_ITEMS_MANAGER_STATE.STANDBY)
		{

            Debug.Log("----- In Derived class event handle : " + item.name);
            //handle skip btn click
            if (item.name == ("SkipBtn"))
            {
                // After the skip click, the callback is set right after the score screen is asked
                // to load, and it must be set before the exit animation ends.
                _screenManager.LoadScreen("ScorePopUpAdv");
                callBack = new callBackDelegate(OnSkipBtnClick);
            }
		}
	}

    /// <summary>
    /// Ons the exit animation completed.
    /// Callback function to go to next page after close animation page
    /// </summary>
    public override void OnExitAnimationCompleted()
    {
        // The callback is whatever the last handled click set, and it runs once the close
        // animation has finished.
        callBack();
    }

    /// <summary>
    /// Ons the skip button click.
    /// handle the skip button event
    /// </summary>
    private void OnSkipBtnClick()
    {
        // Skipping opens the score pop-up, which saves the run's high score, coins and
        // achievements.
        _goGameMenu.GetComponent<GameMenuScript>().ScorePopUp();
    }

	/// <summary>
    /// Sets the values.
    /// </summary>
    /// <param name="txtReward">
    /// Text reward.
    /// Value to be set on label
    /// </param>
    /// <param name="iImageNo">
    /// I image no.
    /// Texture selector
    /// </param>
    /// <param name="iLevelUpNo">
    /// I level up no.
    /// Level up number to be set on label
    /// </param>
	public void setValues(string txtReward, int iImageNo, int iLevelUpNo)
    {
        foreach (Transform child in gameObject.transform)
        {
            if (child.gameObject.name == "RewardImage")
            {
                GameObject goRewardImage = child.gameObject;
				// The index must be inside textureRewards; GameMenuScript passes the reward minus
				// one.
				goRewardImage.GetComponent<GUITexture>().texture = textureRewards[iImageNo];
                foreach (Transform reward in goRewardImage.transform)
                {
                    if (reward.gameObject.name == "RewardTxt")
                    {
                        reward.gameObject.GetComponent<TextMesh>().text = txtReward;
                    }
                    if (reward.gameObject.name == "LevelUpTxt")
                    {
                        reward.gameObject.GetComponent<GUIText>().text = iLevelUpNo.ToString();
                    }
                }
            }
        }
		
    }
}
