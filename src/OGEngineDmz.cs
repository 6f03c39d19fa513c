/*
 * Bridges the engine's services (ads, rate-us, analytics, backdoor, storage) and the project's own
 * game code. GameInit must run first, since GoToPauseGame uses the GameMgr it caches. Scene and
 * game-over hooks either forward to OG.Engine or pick which ad or prompt to show. InitGameDb sets
 * up or upgrades the saved GameDb, then saves it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;



/// <summary>
/// OG DMZ (Demilitarized Zone) enables OG Engine access to _Project code.
/// </summary>
public class OGEngineDmz : Singleton<OGEngineDmz> {

    // _Project MonoBehaviours
    GameMgr gameMgr;
    public static bool EnableSampleProject { get { return false; } }

    // DMZ: Game Control
    // --------------------------------------------------

    public void GameInit() {
        // Stops setup in the sample scene, leaving gameMgr unset.
        if(SceneManager.GetActiveScene().name == "_Project (Sample)") {
            Debug.LogError("Enable ENABLE_SAMPLE_PROJECT flag in OGEngineDmz before running _Project.");
            return;
        }
        gameMgr = FindObjectOfType(typeof(GameMgr)) as GameMgr;
        gameMgr.Init();
    }

    public void DisableAllGameTouches() {}
    public void EnableAllGameTouches() {}

    public void GoToPauseGame() {
        gameMgr.PauseGameIfActive();
    }



	// Backdoor
	// --------------------------------------------------
	public void PopulateGameHackToBackdoor() {
		// Each press flips the plugin flag. The status message reports the new state, while the
		// button label offers the opposite action.
		Singleton<OGBackdoor>.Instance.AddButton("Enable Game Hack", 
			(GameObject btn)=>{
				og.GameMgr.hack_IsPluginEnable = !og.GameMgr.hack_IsPluginEnable;
				OGUtil.SendStatusToBackdoor(string.Format("{0} Game Hack", og.GameMgr.hack_IsPluginEnable?"Enable":"Disable"));
				btn.GetComponentInChildren<UnityEngine.UI.Text>().text = string.Format("{0} Game Hack", og.GameMgr.hack_IsPluginEnable?"Disable":"Enable");
			}
		);

		Singleton<OGBackdoor>.Instance.AddButton("GoTo Stage ?", 
			(GameObject btn)=>{
				og.GameMgr.Stages.StageNum = Data.GameDb.CurStageNum;
				// Wraps so stages cycle 1 to 10: a current value of 10 resets to 0, and the
				// increment below makes it 1.
				if(Data.GameDb.CurStageNum >= 10) Data.GameDb.CurStageNum = 0;
				Data.GameDb.CurStageNum++;
				og.GameMgr.MiddleNumInList = Data.GameDb.CurStageNum;
				// The new stage is saved before the view switches, so it persists across restarts.
				Data.GameDb.SaveToDisk();
				// Hides every stage view before showing only the selected stage.
				og.GameMgr.Stages.DisableAllStages();
				og.GameMgr.Stages.StageNum = Data.GameDb.CurStageNum;
				og.GameMgr.Stages.CurrStage.m_view.SetActive(true);
				OGUtil.SendStatusToBackdoor(string.Format("GoTo Stage {0}",Data.GameDb.CurStageNum));
				btn.GetComponentInChildren<UnityEngine.UI.Text>().text = string.Format("GoTo Stage {0}",Data.GameDb.CurStageNum);
			}
		);
	}

    // DMZ: Scene
    // --------------------------------------------------

    public void HomeScene_OnShow() {
        OG.AdMgr.ShowBannerIfConditionsAndTimingOk();
        OG.CrossSell.ShowFullAdIfConditionsAndTimingOk();
    }

    public void GameMgr_GameOverAfterSetScore() {
        OG.AdMgr.RefreshBannerIfNeeded();

        // show rate us first before showing interstitial
        if(OGRateUs_ShowRateUsAlertWithConditions()) {
            // rate us pop up is automatically shown, do nothing here
        }
        else {
            OG.AdMgr.ShowInterstitialIfConditionsAndTimingOk();
        }
    }

    public void GameScene_GameStart() {
        OG.Engine.GameScene_GameStart();
    }

    public void GameScene_OnGameEnd() {
        OG.Engine.GameScene_OnGameEnd();
    }

    public void SettingScene_OnShow() {
        OG.Backdoor.ShowKnob();
    }

    public void SettingScene_OnClose() {
        OG.Backdoor.HideKnob();
    }

    public void OGAnalytics_Result_AfterRewardedCharacter(string characterName) {
        OG.Engine.OGAnalytics_Result_AfterRewardedCharacter(characterName);
    }

    public void OGAnalytics_CharShop_AfterBuyingCharacter(int coinSpent, string characterName) {
        OG.Engine.OGAnalytics_CharShop_AfterBuyingCharacter(coinSpent, characterName);
    }

    // DMZ: RateUs
    // --------------------------------------------------

    bool OGRateUs_ShowRateUsAlertWithConditions() {
        // Both tests must pass. For example, with a highscore of 100 and a percent value of 0.8,
        // CeilToInt gives 80, so the last score must be at least 80.
        if(
            OG.Datastore.GameDb.lastHighscore >= OG.Remote.Config.OGRateUsIncentPromptMinimumHighscore && 
            OG.Datastore.GameDb.lastScore >= Mathf.CeilToInt(OG.Datastore.GameDb.highscore * OG.Remote.Config.OGRateUsIncentPromptMinimumHighScorePercent)
        ) {
            return Singleton<OGRateUs>.Instance.ShowIncentRateUsIfConditionsAndTimingOk();
        }
        return false;
    }

    public void OnRateUs_WillRewardIncentive() {
        // The reward goes into the lifetime earned-coins counter and is saved at once.
        OG.Datastore.GameDb.totalCoinsEarned += OG.Remote.Config.OGRateUsIncentCoins;
        OG.Datastore.SaveGameDbToDisk();
    }



    // DMZ: AdMgr
    // --------------------------------------------------

    // Called when video ad(s) complete successfully
    public void OGAdMgr_OnVideoComplete() {
    }

    // DMZ: IAP
    // --------------------------------------------------

    public List<OGIapProductData> OGIap_ProductDataList() {
        // Returns a new empty list on each call.
        List<OGIapProductData> productDataList = new List<OGIapProductData>();
        return productDataList;
    }

    public void OGIap_OnPurchaseProductComplete(string productId, bool isSuccess) {
        if(isSuccess) {
        }
    }

    public void OGIap_OnRestoreProductComplete(string productId, bool isSuccess) {
        if(isSuccess) {
        }
    }

    // DMZ: Analytics
    // --------------------------------------------------
    public void OGAnalytics_OnEveryMinute(int appTimeInMinute) {
        // Sends the snapshot only on minutes found in the tuning interval list; other minutes do
        // nothing.
        if(OGKeyTech.OGAnalyticsTuningIntervalsInMinutes.Contains(appTimeInMinute)) {
            // Builds the event label from a fixed prefix and the minute count padded with zeros,
            // so all five events for that minute share one label.
            string strLabel = "AfterMin" + OGUtil.PadZero(appTimeInMinute, 5);
            OG.GoogleAnalytics.BasicEvent(strLabel, "Character", "TotalCharactersBuy", OG.Datastore.GameDb.totalCharactersBuy);
            OG.GoogleAnalytics.BasicEvent(strLabel, "Character", "TotalCharactersReward", OG.Datastore.GameDb.totalCharactersRewarded);
            OG.GoogleAnalytics.BasicEvent(strLabel, "Coin", "TotalCoinsEarn", OG.Datastore.GameDb.totalCoinsEarned);
            OG.GoogleAnalytics.BasicEvent(strLabel, "Coin", "TotalCoinsSpent", OG.Datastore.GameDb.totalCoinsSpent);
            OG.GoogleAnalytics.BasicEvent(strLabel, "Score", "HighscoreReach", OG.Datastore.GameDb.highscore);
        }
    }
    

    // DMZ: Init GameDb
    // --------------------------------------------------

    public void InitGameDb(){

        // A new database fills any null stage slots with 1-based stage numbers (index 0 gets stage
        // 1). It is then stamped with the latest schema version, so it is never run through the
        // patch steps.
        if(OG.Datastore.GameDb.isVirginDb) {
            // Virgin Data: Pseudo Constructor
                for(int i = 0; i < OG.Datastore.GameDb.stageDatas.Length; i++) {
                if(OG.Datastore.GameDb.stageDatas[i] == null) {
                    OG.Datastore.GameDb.stageDatas[i] = new GameDb.StageDb {
                        stageNum = i + 1
                    };
                }
            }
            InitValuesForNewUsers();
            OG.Datastore.GameDb.gameDbSchemaVersion = GameDb.LatestGameDbSchemaVersion;
        }
        else {
            // Patching New Schema
            PatchValuesForOldUsers();
        }

        // Runs for both new and existing databases. The virgin flag is cleared afterwards and the
        // result saved, so on later launches the patch branch runs instead.
        PopulateReadOnlyData();
        OG.Datastore.GameDb.isVirginDb = false;

        OG.Datastore.SaveGameDbToDisk();
    }

    void InitValuesForNewUsers(){}
    
    void PatchValuesForOldUsers() {
        // Upgrades one schema version per pass, so every intermediate step runs in order. For
        // example, a stored version of 1 with a latest of 4 runs cases 1, 2 and 3, then stops at
        // 4.
        while(OG.Datastore.GameDb.gameDbSchemaVersion < GameDb.LatestGameDbSchemaVersion) {
            switch(OG.Datastore.GameDb.gameDbSchemaVersion) {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }
            OG.Datastore.GameDb.gameDbSchemaVersion++;
        }
    }

    void PopulateReadOnlyData() {}

}
