using UnityEngine;

/// <summary>
/// GameMenuScript class.
/// this script is used for UI management and game handling 
/// </summary>
public class GameMenuScript : MonoBehaviour {
    public GameObject _goSpriteManagerNumberStrip;      //Reference for Sprite strip object
    public GameObject _goPatternManager = null;         //Reference for pattern manager object
    public GameObject _goPowerUpManager = null;          //Reference for powerup manager object
    public GameObject _goCloudPrefab;                   //Reference for cloud object prefab
    public GameObject _goScreenManagerPrefab;           //Reference for screenmanager object prefab

    public GameObject _goPlayer;                        //Reference for player object prefab
    public Camera _camHUDCamera;                        //Reference for HUD camera

    public GameObject _goBgBlackPrefab;                 //Reference for black screen object

    private int _iCurrentStage;                         //Holds current stage value
	
    private GameObject mgoBgBlack;                      //Reference for black screen object
    private GameObject mgoScreenManager;                //Reference for screen manager object
    private GameObject mgoCloud1;                       //Reference for cloud object
    private GameObject mgoCloud2;                       //Reference for cloud object
    private GameObject mActionObj1;                     //Reference for cloud action object
    private GameObject mActionObj2;                     //Reference for cloud action object

    private CLabelAtlas mlblCurrentScore;               //Reference for label
    private CLabelAtlas mlblMultiplierValue;            //Reference for label
    private CLabelAtlas mlblPowerUp1Count;              //Reference for label
    private CLabelAtlas mlblPowerUp2Count;              //Reference for label               
    private CLabelAtlas mlblPowerUp3Count;              //Reference for label
    private CLabelAtlas mlblPowerUp4Count;              //Reference for label

    public GameObject _goGUItxtprefab;                  //Reference for text prefab
    private GameObject mgoScoreLbl;                     //Reference for label object
    private GameObject mgoCoinLbl;                      //Reference for label object

    private int miPrevLevelUp;                          //Holds previous level up value
    private bool mbFirstUpdate;                         //Bool to check first frame

    private int miAchievement1;                         //Achievement event1
    private int miAchievement2;                         //Achievement event2
    private int miAchievement3;                         //Achievement event3

    /// <summary>
    /// Start this instance.
    /// This funtion is called in first frame
    /// intialization of game object
    /// </summary>
    void Start()
    {

        miAchievement1 = DataHandlerScript.GetDataInt("Achievement1");
        miAchievement2 = DataHandlerScript.GetDataInt("Achievement2");
        miAchievement3 = DataHandlerScript.GetDataInt("Achievement3");

        //checking for music
        if (DataHandlerScript.GetDataInt("Music") == 0)
        {
            Camera.mainCamera.GetComponent<AudioSource>().Stop();
        }

        //setting member variable to intialized value
        miPrevLevelUp = 0;
        mbFirstUpdate = false;
    }

    /// <summary>
    /// Update this instance.
    /// This method is called every frame 
    /// use for creating the labels on the first frame
    /// </summary>
    void Update()
    {
        // The labels are built once, on the first frame, and the setters below rely on them
        // existing, so they must not be called before this frame has run.
        if (!mbFirstUpdate)
        {
            mbFirstUpdate = true;

            //creating lables 
            mlblMultiplierValue = CLabelAtlas.create(string.Empty, _goSpriteManagerNumberStrip.GetComponent<LinkedSpriteManager>(), _goSpriteManagerNumberStrip.GetComponent<SpriteAtlasDataHandler>(), "multiplier_number_strip.png", 2, CLabelAtlas.LabelTextAlignment.LeftToRight);
            mlblMultiplierValue.setPosition(new Vector3(2.96f, -2.45f, 0.0f));
            mlblMultiplierValue.setScale(new Vector2(0.15f, 0.2f));
            mlblMultiplierValue.setString(string.Empty);

            mlblCurrentScore = CLabelAtlas.create("0", _goSpriteManagerNumberStrip.GetComponent<LinkedSpriteManager>(), _goSpriteManagerNumberStrip.GetComponent<SpriteAtlasDataHandler>(), "score_number_strip.png", -2, CLabelAtlas.LabelTextAlignment.LeftToRight);
            mlblCurrentScore.setPosition(new Vector3(3.26f, -2.45f, 0.0f));
            mlblCurrentScore.setScale(new Vector2(0.15f, 0.2f));
            mlblCurrentScore.setString("0");

            // The four power-up counters start from the stored counts and are refreshed later
            // through SetPowerupCount.
            mlblPowerUp1Count = CLabelAtlas.create("1", _goSpriteManagerNumberStrip.GetComponent<LinkedSpriteManager>(), _goSpriteManagerNumberStrip.GetComponent<SpriteAtlasDataHandler>(), "PowerUpNoStrip.png", -4, CLabelAtlas.LabelTextAlignment.Justified);
            mlblPowerUp1Count.setPosition(new Vector3(-4.1f, -2.8f, 0.0f));
            mlblPowerUp1Count.setScale(new Vector2(0.25f, 0.25f));
            mlblPowerUp1Count.setString(DataHandlerScript.GetDataInt("NoofPowerUp1").ToString());

            mlblPowerUp2Count = CLabelAtlas.create("2", _goSpriteManagerNumberStrip.GetComponent<LinkedSpriteManager>(), _goSpriteManagerNumberStrip.GetComponent<SpriteAtlasDataHandler>(), "PowerUpNoStrip.png", -1, CLabelAtlas.LabelTextAlignment.Justified);
            mlblPowerUp2Count.setPosition(new Vector3(-3.1f, -2.8f, -3.0f));
            mlblPowerUp2Count.setScale(new Vector2(0.25f, 0.25f));
            mlblPowerUp2Count.setString(DataHandlerScript.GetDataInt("NoofPowerUp2").ToString());

            mlblPowerUp3Count = CLabelAtlas.create("3", _goSpriteManagerNumberStrip.GetComponent<LinkedSpriteManager>(), _goSpriteManagerNumberStrip.GetComponent<SpriteAtlasDataHandler>(), "PowerUpNoStrip.png", +1, CLabelAtlas.LabelTextAlignment.Justified);
            mlblPowerUp3Count.setPosition(new Vector3(-2.1f, -2.8f, 3.0f));
            mlblPowerUp3Count.setScale(new Vector2(0.25f, 0.25f));
            mlblPowerUp3Count.setString(DataHandlerScript.GetDataInt("NoofPowerUp3").ToString());

            mlblPowerUp4Count = CLabelAtlas.create("4", _goSpriteManagerNumberStrip.GetComponent<LinkedSpriteManager>(), _goSpriteManagerNumberStrip.GetComponent<SpriteAtlasDataHandler>(), "PowerUpNoStrip.png", +4, CLabelAtlas.LabelTextAlignment.Justified);
            mlblPowerUp4Count.setPosition(new Vector3(-1.1f, -2.8f, 2.0f));
            mlblPowerUp4Count.setScale(new Vector2(0.25f, 0.25f));
            mlblPowerUp4Count.setString(DataHandlerScript.GetDataInt("NoofPowerUp4").ToString());
        }
    }

    /// <summary>
    /// Creates the screen manager.
    /// Create new screen manager object
    /// and handle the state accordingly
    /// </summary>
    public void CreateScreenManager()
    {
        //create a new screenmanager object
        mgoScreenManager = (GameObject)Instantiate(_goScreenManagerPrefab, _goScreenManagerPrefab.transform.position, _goScreenManagerPrefab.transform.localRotation);
        // The pause page reports back to this menu, so it gets this object as its game menu.
        mgoScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[(int)eScreenManagerHandler.PAUSE_PAGE].GetComponent<PauseBtnScript>()._goGameMenu = gameObject;

    }

    /// <summary>
    /// Closing the save-me offer banks the current run's score into level progress, which then
    /// leads to the level-up pop-up or the score pop-up.
    /// </summary>
    public void OnSaveMeClose()
    {
        SetLevelUp(_goPlayer.GetComponent<PlayerScript>().GetCurrentScoreValue());
    }

    /// <summary>
    /// Scores the pop up.
    /// this function is used to handle score pop up
    /// </summary>
    public void ScorePopUp()
    {
        //checking to see rateit count has reached 4
        if (DataHandlerScript.GetDataInt("RateitCount") == 4)
        {
            DataHandlerScript.SetData("RateitCount", 0);
        }

        //destroy black bg if it is not destroyed in last play
		if(mgoBgBlack)
        {
            Destroy(mgoBgBlack);
            mgoBgBlack = null;
        }

        //create black bg
        mgoBgBlack = (GameObject)Instantiate(_goBgBlackPrefab, _goBgBlackPrefab.transform.position, _goBgBlackPrefab.transform.localRotation);
        //load screen
		if( mgoScreenManager.GetComponent<ScreenManager>().GetCurrentScreenIndex() != (int)eScreenManagerHandler.SCORE_POP)
		{
			mgoScreenManager.GetComponent<ScreenManager>().LoadScreen("ScorePopUpAdv");
		}

        
        int iCurrentScore = _goPlayer.GetComponent<PlayerScript>().GetCurrentScoreValue();
        // The high score is replaced only by a strictly greater score.
        if (DataHandlerScript.GetDataInt("HighScore") < iCurrentScore)
        {
            DataHandlerScript.SetData("HighScore", iCurrentScore);
        }

        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, iCurrentScore.ToString(), null);

        // Coins are the score divided by 100 with integer division, e.g. a score of 2599 gives 25
        // coins, and below 100 gives none.
        int iCoinCollected = iCurrentScore / 100;
        DataHandlerScript.SetData("TotalCoinsAvailable", DataHandlerScript.GetDataInt("TotalCoinsAvailable") + iCoinCollected);

        // The stage and the carried-over score go back to zero because the run has ended, while
        // the multiplier is kept for the next run.
        DataHandlerScript.SetData("CurrentStage", 0);
        DataHandlerScript.SetData("StarMultiplierValue", _goPlayer.GetComponent<PlayerScript>().GetMultiplierValue());
        DataHandlerScript.SetData("CurrentScore", 0);

        CreateCloud();

        //get current screen from group and set the values accordingly.
        mgoScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[(int)eScreenManagerHandler.SCORE_POP].GetComponent<ScorePopUpScript>()._goGameMenu = gameObject;


        //-----AchievementClass-------
        #region Achievement
        if ((miAchievement1 == 0) && (iCurrentScore > 5000) && (iCurrentScore < 5500))
        {
            miAchievement1 = 1;
            DataHandlerScript.SetData("Achievement1", 1);
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "perfectionist1", null);
        }

        // This check is open on both ends as well, covering 38001 to 39999.
        if ((miAchievement2 == 0) && (iCurrentScore > 38000) && (iCurrentScore < 40000))
        {
            miAchievement2 = 1;
            DataHandlerScript.SetData("Achievement2", 1);
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "superperfectionist1", null);
        }

        // This check covers scores from 50001 to 51999.
        if ((miAchievement3 == 0) && (iCurrentScore > 50000) && (iCurrentScore < 52000))
        {
            miAchievement3 = 1;
            DataHandlerScript.SetData("Achievement3", 1);
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "megaperfectionist1", null);
        }

        #endregion
    }
    
    
    /// <summary>
    /// Gets the total score.
    /// Return the total score to scorePopUp
    /// </summary>
    /// <returns>
    /// The total score.
    /// </returns>
    public string GetTotalScore()
    {
        return _goPlayer.GetComponent<PlayerScript>().GetCurrentScoreValue().ToString();
    }

    /// <summary>
    /// Gets the coins taken.
    /// Return the count of coin taken to scorePopUp
    /// </summary>
    /// <returns>
    /// The coins taken.
    /// </returns>
    public string GetCoinsTaken()
    {
        // This must match the coins added in ScorePopUp, which also uses the score divided by 100.
        return (_goPlayer.GetComponent<PlayerScript>().GetCurrentScoreValue() / 100).ToString();
    }

    /// <summary>
    /// Pauses the pop up.
    /// Handle the pop up
    /// </summary>
    public void PausePopUp()
    {
        //checking so that we can go to state pause
        if (!_goPlayer.rigidbody.isKinematic)
        {
            _goPlayer.GetComponent<PlayerScript>()._bPause = true;
            _goPlayer.rigidbody.isKinematic = true;
            // The head has its own rigidbody, so it is frozen separately from the body.
            _goPlayer.GetComponent<PlayerScript>().getHead().rigidbody.isKinematic = true;

            mgoScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[(int)eScreenManagerHandler.PAUSE_POP].GetComponent<PausePopUpScript>()._goGameMenu = gameObject;

            mgoBgBlack = (GameObject)Instantiate(_goBgBlackPrefab, _goBgBlackPrefab.transform.position, _goBgBlackPrefab.transform.localRotation);
            mgoScreenManager.GetComponent<ScreenManager>().LoadScreen("PausePopUpAdv");


            CreateCloud();
        }

    }

    /// <summary>
    /// Handles click event for Home Button
    /// </summary>
    public void onHomeBtnClick()
    {
        DataHandlerScript.SetData("StarMultiplierValue", _goPlayer.GetComponent<PlayerScript>().GetMultiplierValue());
    }

    /// <summary>
    /// Handles click event for Restart Button
    /// </summary>
    public void onRestartBtnClick()
    {
        DataHandlerScript.SetData("StarMultiplierValue", _goPlayer.GetComponent<PlayerScript>().GetMultiplierValue());
    }

    /// <summary>
    /// Creates the cloud.
    /// Handles animating of cloud object.
    /// </summary>
    private void CreateCloud()
    {
        //creating cloud object and action
        mgoCloud1 = (GameObject)Instantiate(_goCloudPrefab, _goCloudPrefab.transform.position + new Vector3( 0.0f, 0.0f, 0.2f), _goCloudPrefab.transform.localRotation);
        // Each cloud gets its own holder object for its actions, and destroying that holder stops
        // the animation.
        mActionObj1 = new GameObject();

        CMoveTo moveTo1 = mActionObj1.AddComponent<CMoveTo>();
        // The first cloud moves 10 units right over 25 and then back to its start, and the
        // sequence is repeated with a count of -1.
        moveTo1.actionWith(mgoCloud1, mgoCloud1.transform.position + new Vector3(+10.0f, 0.0f, 0.0f), 25.0f);

        CMoveTo moveTo2 = mActionObj1.AddComponent<CMoveTo>();
        // The return target is read before any movement has happened, so it is the cloud's spawn
        // position.
        moveTo2.actionWith(mgoCloud1, mgoCloud1.transform.position, 25.0f);

        CSequence pSequece = mActionObj1.AddComponent<CSequence>();
        pSequece.actionWithActions(moveTo1, moveTo2);

        CRepeat pRepeate = mActionObj1.AddComponent<CRepeat>();
        pRepeate.actionWithAction(pSequece, -1);
        pRepeate.runAction();


        //creating cloud object action object
        mgoCloud2 = (GameObject)Instantiate(_goCloudPrefab, _goCloudPrefab.transform.position + new Vector3(10.0f, -3.5f, 0.0f), _goCloudPrefab.transform.localRotation);
        mActionObj2 = new GameObject();

        CMoveTo moveTo_1 = mActionObj2.AddComponent<CMoveTo>();
        moveTo_1.actionWith(mgoCloud2, mgoCloud2.transform.position + new Vector3(-10.0f, 0.0f, 0.0f), 20.0f);

        CMoveTo moveTo_2 = mActionObj2.AddComponent<CMoveTo>();
        moveTo_2.actionWith(mgoCloud2, mgoCloud2.transform.position, 20.0f);

        CSequence pSequece_1 = mActionObj2.AddComponent<CSequence>();
        pSequece_1.actionWithActions(moveTo_1, moveTo_2);

        CRepeat pRepeate_1 = mActionObj2.AddComponent<CRepeat>();
        pRepeate_1.actionWithAction(pSequece_1, -1);
        pRepeate_1.runAction();
    }

    /// <summary>
    /// Ons the resume btn click.
    /// Set the event for resume button
    /// </summary>
    public void OnResumeBtnClick()
    {
        //destroying objects
        Destroy(mgoBgBlack);
        // The action holders are destroyed together with their clouds, so no moves are left
        // running on destroyed objects.
        Destroy(mActionObj1);
        Destroy(mgoCloud1);

        Destroy(mActionObj2);
        Destroy(mgoCloud2);

        _goPlayer.GetComponent<PlayerScript>()._bPause = false;
        // The body and the head are both released, which reverses the freeze done in PausePopUp.
        _goPlayer.rigidbody.isKinematic = false;
        _goPlayer.GetComponent<PlayerScript>().getHead().rigidbody.isKinematic = false;
    }

    /// <summary>
    /// Missions the popup.
    /// Set the value of mission popup
    /// </summary>
    public void MissionPopup()
    {
        //get current screen from group and set the values accordingly.
        mgoScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[(int)eScreenManagerHandler.MISSION_POP].GetComponent<MissionPopupScript>()._goGameMenu = gameObject;
        // Opening the mission pop-up removes the score and coin labels.
        DestroyNumbers();

    }

    /// <summary>
    /// Destroys the numbers.
    /// </summary>
    public void DestroyNumbers()
    {
        //destroying labels
        Destroy(mgoScoreLbl);
        Destroy(mgoCoinLbl);
    }

    /// <summary>
    /// Sets the current score.
    /// </summary>
    /// <param name="val">
    /// Value.
    /// new score value
    /// </param>
    public void SetCurrentScore(int val)
    {
        mlblCurrentScore.setString(val.ToString());
    }


    /// <summary>
    /// Sets the multiplier value.
    /// </summary>
    /// <param name="val">
    /// Value.
    /// new multiplier value
    /// </param>
    public void SetMultiplierValue(int val)
    {

        // A number is always passed in, so this shows the multiplier; the label starts out empty
        // until the first call.
        mlblMultiplierValue.setString(val.ToString());
    }

    /// <summary>
    /// Raises the mission close button click event.
    /// </summary>
    public void OnMissionCloseBtnClick()
    {
    }

    /// <summary>
    /// Raises the save me button click event.
    /// </summary>
    public void OnSaveMeBtnClick()
    {
        Destroy(mgoBgBlack);
        // The stage is read and written back unchanged, so the revived run keeps its stage while
        // the score and multiplier are saved with it.
        _iCurrentStage = DataHandlerScript.GetDataInt("CurrentStage");

        // Reviving costs 800 coins, and the code does not check the balance before taking them.
        DataHandlerScript.SetData("TotalCoinsAvailable", DataHandlerScript.GetDataInt("TotalCoinsAvailable") - 800);
        DataHandlerScript.SetData("CurrentStage", _iCurrentStage);
        DataHandlerScript.SetData("StarMultiplierValue", _goPlayer.GetComponent<PlayerScript>().GetMultiplierValue());
        DataHandlerScript.SetData("CurrentScore", _goPlayer.GetComponent<PlayerScript>().GetCurrentScoreValue());

        // The player comes back with a quarter of full energy.
        _goPlayer.GetComponent<PlayerScript>().SetPlayerEnergy(0.25f);

        // The body is put back at a fixed height and depth, keeping only its x position.
        _goPlayer.transform.position = new Vector3(_goPlayer.transform.position.x, -0.9379654f, -0.2f);
        _goPlayer.transform.localRotation = Quaternion.identity;     //resseting the player rotation to default
        _goPlayer.GetComponent<PlayerScript>().getHead().transform.localRotation = Quaternion.identity;   //resseting the head rotation to default

        // The head sits 0.938164 units ahead of the body at the same height and depth, so the two
        // are placed together before the launch.
        _goPlayer.GetComponent<PlayerScript>().getHead().transform.position = new Vector3(_goPlayer.transform.position.x + 0.938164f, -0.9379654f, -0.2f);
        _goPlayer.GetComponent<PlayerScript>().getHead().GetComponent<MovePlayer>().SetPlayerLaunch();
        _goPlayer.GetComponent<PlayerScript>()._bPause = false;
    }

    /// <summary>
    /// Saves the me pop up.
    /// this function is used for load screen
    /// and set value accordingly
    /// </summary>
    public void SaveMePopUp()
    {
        //creating black bg
        mgoBgBlack = (GameObject)Instantiate(_goBgBlackPrefab, _goBgBlackPrefab.transform.position, _goBgBlackPrefab.transform.localRotation);
        mgoScreenManager.GetComponent<ScreenManager>().LoadScreen("SaveMeScreen");

        //get current screen from group and set the values accordingly.
        mgoScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[(int)eScreenManagerHandler.SAVE_ME_PAGE].GetComponent<SaveMeScript>()._goGameMenu = gameObject;
    }


    /// <summary>
    /// Sets the powerup count.
    /// set powerup count value 
    /// ch is powerup number
    /// </summary>
    /// <param name="ch">
    /// Ch.
    /// type of powerup
    /// </param>
    public void SetPowerupCount(int ch)
    {
        // Only power-ups 1 to 4 have labels; any other value leaves every counter unchanged.
        switch (ch)
        {
            case 1:
                mlblPowerUp1Count.setString(DataHandlerScript.GetDataInt("NoofPowerUp1").ToString());
                break;

            case 2:
                mlblPowerUp2Count.setString(DataHandlerScript.GetDataInt("NoofPowerUp2").ToString());
                break;

            case 3:
                mlblPowerUp3Count.setString(DataHandlerScript.GetDataInt("NoofPowerUp3").ToString());
                break;

            case 4:
                mlblPowerUp4Count.setString(DataHandlerScript.GetDataInt("NoofPowerUp4").ToString());
                break;

        }
    }

    /// <summary>
    /// Sets up.
    /// this class is used to set the value of levelup
    /// and decide the powerup reward
    /// </summary>
    /// <param name="iScoreVal">
    /// I score value
    /// </param>
    public void SetLevelUp(int iScoreVal)
    {
        bool bFlag = true;
        int iLevelUp = DataHandlerScript.GetDataInt("LevelUp");
        // The starting level is remembered so LevelUpPopup can give one reward for each level
        // gained.
        miPrevLevelUp = iLevelUp;
        int iLevelUpPercentage = DataHandlerScript.GetDataInt("LevelUpPercentage");

        Debug.Log("LevelUp=" + iLevelUp);
        Debug.Log("LevelUpPercentage=" + iLevelUpPercentage);
        while (bFlag)
        {
            // Each level needs 10 times its next level number in score for each percent, from
            // level 0 at 10 up to level 13 at 140. From level 14 on no case matches, so the
            // divisor stays 1.
            int iScorePerPercent = 1;
            switch (iLevelUp)
            {
                case 0:
                    iScorePerPercent = 10;
                    break;
                case 1:
                    iScorePerPercent = 20;
                    break;
                case 2:
                    iScorePerPercent = 30;
                    break;
                case 3:
                    iScorePerPercent = 40;
                    break;
                case 4:
                    iScorePerPercent = 50;
                    break;
                case 5:
                    iScorePerPercent = 60;
                    break;
                case 6:
                    iScorePerPercent = 70;
                    break;
                case 7:
                    iScorePerPercent = 80;
                    break;
                case 8:
                    iScorePerPercent = 90;
                    break;
                case 9:
                    iScorePerPercent = 100;
                    break;
                case 10:
                    iScorePerPercent = 110;
                    break;
                case 11:
                    iScorePerPercent = 120;
                    break;
                case 12:
                    iScorePerPercent = 130;
                    break;
                case 13:
                    iScorePerPercent = 140;
                    break;
               
                
            }
            Debug.Log("LevelUp");
            // Progress is the stored percent plus the score divided by the divisor, using integer
            // division.
            int iPercentage = iLevelUpPercentage + iScoreVal / iScorePerPercent;
            if (iPercentage >= 100)
            {
                ++iLevelUp;
                // The score used to fill the rest of this level is taken off before the next pass.
                // For example, at level 0 with 50% and a score of 700, the progress is 50 + 70 =
                // 120, so the level goes up to 1 and the score left is 700 - 1000 + 500 = 200. At
                // level 1 that gives 200 / 20 = 10%.
                iScoreVal = iScoreVal - iScorePerPercent * 100 + iLevelUpPercentage * iScorePerPercent;
                iLevelUpPercentage = 0;
            }
            else
            {
                // Progress is saved only on the last pass, when the level stops rising, so a
                // partly computed level is never stored.
                iLevelUpPercentage = iPercentage;
                bFlag = false;
                DataHandlerScript.SetData("LevelUp", iLevelUp);
                DataHandlerScript.SetData("LevelUpPercentage", iLevelUpPercentage);
            }
        }
        Debug.Log("LevelUp=" + iLevelUp);
        Debug.Log("LevelUpPercentage=" + iLevelUpPercentage);
        LevelUpPopup(iLevelUp);
    }



    /// <summary>
    /// Levels up pop up display.
    /// display the level up popup
    /// </summary>
    /// <param name="txtReward">
    /// Text reward.
    /// text value to show
    /// </param>
    /// <param name="iReward">
    /// I reward.
    ///  texture value to show
    /// </param>
    /// <param name="iLevelUpNo">
    /// I level up no.
    /// level up number
    /// </param>
    public void LevelUpPopUpDisplay(string txtReward, int iReward, int iLevelUpNo)
    {
        //destroy black bg if it is not destroyed in last play
        if (mgoBgBlack)
        {
            Destroy(mgoBgBlack);
            mgoBgBlack = null;
        }

        //creating black bg
        mgoBgBlack = (GameObject)Instantiate(_goBgBlackPrefab, _goBgBlackPrefab.transform.position, _goBgBlackPrefab.transform.localRotation);
        mgoScreenManager.GetComponent<ScreenManager>().LoadScreen("LevelUpPopUp");

        //get current screen from group and set the values accordingly.
        mgoScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[(int)eScreenManagerHandler.LEVELUP_POP].GetComponent<LevelUpScript>()._goGameMenu = gameObject;
        // The texture index is the reward minus one, so reward 1 shows the first texture in
        // textureRewards.
        mgoScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[(int)eScreenManagerHandler.LEVELUP_POP].GetComponent<LevelUpScript>().setValues(txtReward, (iReward - 1), iLevelUpNo);

    }

    /// <summary>
    /// Levels up popup.
    /// reward the player and call popup accordingly
    /// </summary>
    /// <param name="iLevelUp">
    /// I level up.
    /// current level up
    /// </param>
    public void LevelUpPopup(int iLevelUp)
    {
        // If no level was gained, the score pop-up opens directly instead of the level-up pop-up.
        int iLevelsGained = iLevelUp - miPrevLevelUp;
        int iReward = 0;
        int iAmount = 0;
        if (iLevelsGained != 0)
        {
            while (miPrevLevelUp < iLevelUp)
            {
                ++miPrevLevelUp;
                // Every level gained gives its own reward. Levels above 13 match no case and keep
                // the reward left over from the pass before.
                switch (miPrevLevelUp)
                {

                    case 1:
                        iReward = 1;
                        iAmount = 1;
                        break;
                    case 2:
                        iReward = 2;
                        iAmount = 1;
                        break;
                    case 3:
                        iReward = 3;
                        iAmount = 1;
                        break;
                    case 4:
                        iReward = 4;
                        iAmount = 1;
                        break;
                    case 5:
                        iReward = 5;
                        iAmount = 1;
                        break;
                    case 6:
                        iReward = 6;
                        iAmount = 1;
                        break;
                    case 7:
                        iReward = 7;
                        iAmount = 1;
                        break;
                    case 8:
                        iReward = 8;
                        iAmount = 1;
                        break;
                    case 9:
                        iReward = 9;
                        iAmount = 1;
                        break;
                    case 10:
                        iReward = 5;
                        iAmount = 1;
                        break;
                    case 11:
                        iReward = 6;
                        iAmount = 1;
                        break;
                    case 12:
                        iReward = 7;
                        iAmount = 1;
                        break;
                    case 13:
                        iReward = 8;
                        iAmount = 1;
                        break;

                }
                // Rewards 6 to 9 add to power-up counts 1 to 4, rewards 1 to 4 (elf, ninja, genie,
                // mermaid) mark the costume bought in the shop (genie and mermaid are its 4 and 3),
                // and reward 5 adds coins.
                if (iReward >= 6)
                {
                    DataHandlerScript.SetData("NoofPowerUp" + (iReward - 5).ToString(), (DataHandlerScript.GetDataInt("NoofPowerUp" + (iReward - 5).ToString()) + iAmount));
                }
                else if (iReward <= 4)
                {
                    DataHandlerScript.SetData("BuyBtnCostumes" + (iReward <= 2 ? iReward : 7 - iReward).ToString(), 1);
                }
                else if (iReward == 5)
                {
                    DataHandlerScript.SetData("TotalCoinsAvailable", DataHandlerScript.GetDataInt("TotalCoinsAvailable") + iAmount);
                }
            }
            string txtReward = string.Empty;
            // Only the reward of the last level gained is shown in the text and picture, even when
            // several levels were gained at once.
            switch (iReward)
            {
                case 1:
                    txtReward = "You have Unlocked the Elf Costume";
                    break;
                case 2:
                    txtReward = "You have Unlocked the Ninja Costume";
                    break;
                case 3:
                    txtReward = "You have Unlocked the Genie Costume";
                    break;
                case 4:
                    txtReward = "You have Unlocked the Mermaid Costume";
                    break;
                case 5:
                    txtReward = "You have have been rewarded " + iAmount + " Coins";
                    break;
                case 6:
                    txtReward = "You have have been rewarded " + iAmount + " PowerUp";
                    break;
                case 7:
                    txtReward = "You have have been rewarded " + iAmount + " PowerUp";
                    break;
                case 8:
                    txtReward = "You have have been rewarded " + iAmount + " PowerUp";
                    break;
                case 9:
                    txtReward = "You have have been rewarded " + iAmount + " PowerUp";
                    break;
            }
            // The reward number starts at 1, so LevelUpPopUpDisplay subtracts 1 to get the texture
            // index.
            LevelUpPopUpDisplay(txtReward, iReward, iLevelUp);
        }
        else
        {
            ScorePopUp();
        }
    }

    /// <summary>
    /// Loads the game play.
    /// Load the gameplay scene 
    /// </summary>
    public void LoadGamePlay()
    {

        //destroying labels
        if (mlblMultiplierValue != null)
        {
            // A label's sprite is released before its game object is destroyed; a label that was
            // never created is skipped.
            mlblMultiplierValue.destroyLabel();
            Destroy(mlblMultiplierValue.gameObject);
        }

        if (mlblCurrentScore != null)
        {
            mlblCurrentScore.destroyLabel();
            Destroy(mlblCurrentScore.gameObject);
        }

        if (mlblPowerUp1Count != null)
        {
            mlblPowerUp1Count.destroyLabel();
            Destroy(mlblPowerUp1Count.gameObject);
        }

        if (mlblPowerUp2Count != null)
        {
            mlblPowerUp2Count.destroyLabel();
            Destroy(mlblPowerUp2Count.gameObject);
        }

        if (mlblPowerUp3Count != null)
        {
            mlblPowerUp3Count.destroyLabel();
            Destroy(mlblPowerUp3Count.gameObject);
        }

        if (mlblPowerUp4Count != null)
        {
            mlblPowerUp4Count.destroyLabel();
            Destroy(mlblPowerUp4Count.gameObject);
        }

        //using game handler to load other scene
        gameObject.transform.parent.gameObject.GetComponent<GamePlayHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadGamePlay();
    }

    /// <summary>
    /// Uns the load game play.
    /// this is used to unload the gameplay
    /// and free resources
    /// </summary>
    public void UnLoadGamePlay()
    {

        //destroying labels
        if (mlblMultiplierValue != null)
        {
            mlblMultiplierValue.destroyLabel();
            Destroy(mlblMultiplierValue.gameObject);
        }

        if (mlblCurrentScore != null)
        {
            mlblCurrentScore.destroyLabel();
            Destroy(mlblCurrentScore.gameObject);
        }

        if (mlblPowerUp1Count != null)
        {
            mlblPowerUp1Count.destroyLabel();
            Destroy(mlblPowerUp1Count.gameObject);
        }

        if (mlblPowerUp2Count != null)
        {
            mlblPowerUp2Count.destroyLabel();
            Destroy(mlblPowerUp2Count.gameObject);
        }

        if (mlblPowerUp3Count != null)
        {
            mlblPowerUp3Count.destroyLabel();
            Destroy(mlblPowerUp3Count.gameObject);
        }

        if (mlblPowerUp4Count != null)
        {
            mlblPowerUp4Count.destroyLabel();
            Destroy(mlblPowerUp4Count.gameObject);
        }

        //destroying objects
        if (mgoBgBlack != null)
        {
            Destroy(mgoBgBlack);
            mgoBgBlack = null;
        }
        if (mgoCloud1 != null)
        {
            Destroy(mgoCloud1);
            mgoCloud1 = null;
        }
        if (mgoCloud2 != null)
        {
            Destroy(mgoCloud2);
            mgoCloud2 = null;
        }
        if (mActionObj1 != null)
        {
            Destroy(mActionObj1);
            mActionObj1 = null;
        }
        if (mActionObj2 != null)
        {
            Destroy(mActionObj2);
            mActionObj2 = null;
        }

        //Destroying all the pattern so that it dont recylce again
        _goPatternManager.GetComponent<PatternScript>().DestroyAllPattern();

        //Destrying actionobj so that animation wont go in state
        _goPlayer.GetComponent<PlayerScript>().getHead().GetComponent<MovePlayer>().DestroyActionObj();
        _goPlayer.GetComponent<PlayerScript>().DestroyActionObj();

        //Destroying actionobj so that animation wont go in state
        _goPowerUpManager.GetComponent<PowerUpScript>().DestroyActionObj();


    }

    /// <summary>
    /// Ons the restart click.
    /// Event handle for restart click
    /// </summary>
    public void OnRestartClick()
    {
        // Each restart raises the rate-it counter that ScorePopUp resets once it reaches 4.
        DataHandlerScript.SetData("RateitCount", DataHandlerScript.GetDataInt("RateitCount") + 1);
        // The gameplay is unloaded before the next scene is loaded so that labels, clouds and
        // actions are not carried over.
        UnLoadGamePlay();
        gameObject.transform.parent.gameObject.GetComponent<GamePlayHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadGamePlay();
    }

    /// <summary>
    /// Ons the home click.
    /// Event handle for home click
    /// </summary>
    public void OnHomeClick()
    {

        UnLoadGamePlay();
        gameObject.transform.parent.gameObject.GetComponent<GamePlayHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadMainMenu();
    }

    /// <summary>
    /// Raises the shop click event.
    /// </summary>
    public void OnShopClick()
    {
        UnLoadGamePlay();
        gameObject.transform.parent.gameObject.GetComponent<GamePlayHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadShopScene();
    }

    public void CloseScreenManager()
    {
        mgoScreenManager.GetComponent<ScreenManager>().closeScreenManager();
    }
}
