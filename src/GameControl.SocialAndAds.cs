/*
 * Handles score sharing, opening social pages, one-time social rewards, the ad and No Ads flow,
 * coin and skip-talent dialogs, and menu masks, plus several coroutines written as explicit state
 * machines. The modal dialogs share one rule: opening sets disableBackgroundButtons and its own
 * displayed flag and shows the black mask, and closing clears them and hides the mask. Gated entry
 * points return early while that flag is set. Social rewards are paid once, guarded by PlayerPrefs
 * keys that are set to 1 before coins are added. Page openers clear appSuspended, try an app URL,
 * and open the website only if appSuspended is still false a second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameControl : MonoBehaviour
{
    /// <summary>
    /// Sends the current points stat by SendMessage to the object named TwitterControl, choosing
    /// the endless or arcade message from endlessMode, then logs an analytics event with the points
    /// as its value. Only EN and ZH act; for any other language nothing is posted or logged. ZH
    /// posts the same way but logs under the Weibo event name.
    /// </summary>
    public virtual void PostScoreToTwitter()
    {
        
        if (DebugMode.DEBUG)
        {
 Debug.Log("Post Score To Twitter");}
        if (Language.CurrentLanguage() == LanguageCode.EN)
        {
            if (endlessMode)
            {
                if (DebugMode.DEBUG)
                {
 Debug.Log("Post Score To Twitter : ENDLESS");}
                GameObject.Find("TwitterControl").SendMessage("PostEndlessScore", sm.GetGameStat(EStat.Points));
                // string.Empty + points turns the stat into its decimal text, so 1250 is logged as
                // "1250".
                LogFlurryEvent("MenuGameOver:PostScoreToTwitter", "Survival", string.Empty + sm.GetGameStat(EStat.Points));
            }
            else
            {
                if (DebugMode.DEBUG)
                {
 Debug.Log("Post Score To Twitter : ARCADE");}
                GameObject.Find("TwitterControl").SendMessage("PostArcadeScore", sm.GetGameStat(EStat.Points));
                LogFlurryEvent("MenuGameOver:PostScoreToTwitter", "Arcade", string.Empty + sm.GetGameStat(EStat.Points));
            }
        }
        
        else if (Language.CurrentLanguage() == LanguageCode.ZH)
        {
            if (endlessMode)
            {
                if (DebugMode.DEBUG)
                {
 Debug.Log("Post Score To Twitter : ENDLESS");}
                GameObject.Find("TwitterControl").SendMessage("PostEndlessScore", sm.GetGameStat(EStat.Points));
                if (DebugMode.DEBUG)
                {
 Debug.LogWarning("PUT WEIBO CODE HERE");}
                LogFlurryEvent("MenuGameOver:PostScoreToWeibo", "Survival", string.Empty + sm.GetGameStat(EStat.Points));
            }

            else
            {
                if (DebugMode.DEBUG)
                {
 Debug.Log("Post Score To Twitter : ARCADE");}
                GameObject.Find("TwitterControl").SendMessage("PostArcadeScore", sm.GetGameStat(EStat.Points));
                if (DebugMode.DEBUG)
                {
 Debug.LogWarning("PUT WEIBO CODE HERE");}
                LogFlurryEvent("MenuGameOver:PostScoreToWeibo", "Arcade", string.Empty + sm.GetGameStat(EStat.Points));
            }
        }
    }

    /// <summary>
    /// Does nothing while a modal panel has set disableBackgroundButtons; otherwise logs the event
    /// and opens the URL held in ratingURLAndroid.
    /// </summary>
    public virtual void OpenRatingsPage()
    {
        if (disableBackgroundButtons)
        {
            return;
        }

        FlurryControl.LogEvent("MenuCredits:RateMe", false);                           
        Application.OpenURL(ratingURLAndroid);
    }

    /// <summary>
    /// Chinese-language players get the Weibo page, opened directly; everyone else goes through the
    /// Twitter coroutine, which tries the native app before the website.
    /// </summary>
    public virtual void OpenTwitterPage()
    {
        if (disableBackgroundButtons)
        {
            return;
        }

        if (Language.CurrentLanguage() == LanguageCode.ZH)
        {
            FlurryControl.LogEvent("MenuCredits:Weibo", false);                   
            this.DoOpenWeiboPage();
        }
        
        else
        {
            FlurryControl.LogEvent("MenuCredits:Follow", false);                   
            StartCoroutine (this.DoOpenTwitterPage());
        }
    }

    /// <summary>
    /// Opening the Weibo page counts as a follow straight away: passing true to
    /// UserFollowsTwitterPage makes it share the DoesUserFollowTwitterPage key, so the 1000-coin
    /// reward is paid only if that key is still 0.
    /// </summary>
    public virtual void DoOpenWeiboPage()
    {
        Application.OpenURL("http://weibo.com/examplestudio");
        this.UserFollowsTwitterPage(true);
    }

    /// <summary>
    /// Tries the app URL scheme first and opens the website after one second unless appSuspended
    /// became true during that wait.
    /// </summary>
    public virtual IEnumerator DoOpenTwitterPage()
    {
        // Cleared before the attempt so that a true value left over from an earlier switch cannot
        // be read as this attempt having opened the app.
        appSuspended = false;

        // Saved at once so the check flag is already stored if the app loses focus to the opened
        // app.
        PlayerPrefs.SetInt("DoTwitterLikeCheck", 1);
        PlayerPrefs.Save();

        Application.OpenURL("twitter:///user?screen_name=Example_Studio");
        // The one-second pause gives the platform time to switch apps before the flag is read.
        yield return new WaitForSeconds(1.0f);

        // True means the app took over, so the flag is reset for the next attempt and the website
        // is skipped.
        if (appSuspended)
        {
            appSuspended = false;
        }
        else
        {
            Application.OpenURL("https://twitter.com/Example_Studio");
        }
    }

    /// <summary>
    /// Uses the same gating and app-then-website pattern as OpenTwitterPage, with the Facebook
    /// coroutine.
    /// </summary>
    public virtual void OpenFacebookPage()
    {
        if (disableBackgroundButtons)
        {
            return;
        }

        FlurryControl.LogEvent("MenuCredits:Like", false);
        StartCoroutine (this.DoOpenFacebookPage());
    }

    private IEnumerator DoOpenFacebookPage()
    {
        appSuspended = false;

        PlayerPrefs.SetInt("DoFaceBookLikeCheck", 1);
        PlayerPrefs.Save();

        Application.OpenURL("fb://profile/000000000000000");
        yield return new WaitForSeconds(1.0f);

        if (appSuspended)
        {
            if (DebugMode.DEBUG)
            {
                Debug.Log("DoOpenFacebookPage(): Native Facebook App Was opened");
            }

            appSuspended = false;
        }

        else
        {
            if (DebugMode.DEBUG)
            {
                Debug.Log("Fallback - Facebook website opened");
            }

            Application.OpenURL("https://www.facebook.com/ExampleGamePage");
        }
    }

    public virtual void DoFaceBookLikeReward()
    {
        // Only sends the HasUserLikedFacebookPage message to the object named FacebookControl;
        // this call returns no answer itself.
        GameObject.Find("FacebookControl").SendMessage("HasUserLikedFacebookPage");
    }

    public virtual void DoTwitterLikeReward()
    {
        GameObject.Find("TwitterControl").SendMessage("HasUserFollowedTwitterPage");
    }

    /// <summary>
    /// Pays the like reward at most once. While DoesUserLikeFacebookPage is 0, a true argument sets
    /// the key to 1, shows the reward dialog with 1000 coins, and logs the event. A false argument
    /// changes nothing, so a later true can still pay. Once the key is 1, every call only logs in
    /// debug mode.
    /// </summary>
    public virtual void UserLikesFacebookPage(bool _likes)
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("liked : " + _likes);
        }

        if (PlayerPrefs.GetInt("DoesUserLikeFacebookPage", 0) == 0)
        {
            if (_likes)
            {
                // Set before the reward so any later call finds 1 and skips the payout.
                PlayerPrefs.SetInt("DoesUserLikeFacebookPage", 1);
                this.ShowFacebookLikeReward();
				FlurryControl.LogEvent("LikesFacebookPage", false);
            }
        }          

        else
        {
            if (DebugMode.DEBUG)
            {
                Debug.Log("User already likes facebook and reward has been given");
            }
        }
    }

    /// <summary>
    /// Works like UserLikesFacebookPage, keyed on DoesUserFollowTwitterPage. DoOpenWeiboPage also
    /// calls it with true, so the Weibo and Twitter paths share one reward.
    /// </summary>
    public virtual void UserFollowsTwitterPage(bool _follows)
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("follows : " + _follows);
        }

        if (PlayerPrefs.GetInt("DoesUserFollowTwitterPage", 0) == 0)
        {
            if (_follows)
            {
                PlayerPrefs.SetInt("DoesUserFollowTwitterPage", 1);
                this.ShowTwitterFollowReward();
				FlurryControl.LogEvent("FollowsTwitterAccount", false);
            }
        }          

        else
        {
            if (DebugMode.DEBUG)
            {
                Debug.Log("User already follows us and reward has been given");
            }
        }
    }

    /// <summary>
    /// Adds a flat 1000 coins with no once-only check of its own, so a caller has to guard it the
    /// way UserFollowsTwitterPage does.
    /// </summary>
    public virtual void ShowTwitterFollowReward()
    {
        messageBox.ShowDialog(Language.Get("TwitterFollowRewardMessage", "Social"), true, true);
        playMan.AddNumCoins(1000);
    }

    public virtual void ShowFacebookLikeReward()
    {
        messageBox.ShowDialog(Language.Get("FacebookLikeRewardMessage", "Social"), true, true);
        playMan.AddNumCoins(1000);
    }

    /// <summary>
    /// Shows the success dialog, then calls TwitterPostRewardCheck, which adds 2000 coins only the
    /// first time.
    /// </summary>
    public virtual void TwitterPostSuccessful()
    {
        messageBox.ShowDialog(Language.Get("TweetScoreSuccess", "Social"), true, true);
        this.TwitterPostRewardCheck();
    }

    public virtual void TwitterPostFailed()
    {
        messageBox.ShowDialog(Language.Get("TweetScoreFailed", "Social"), true, true);
    }

    public virtual void TwitterTweetSheetResult(bool _result)
    {
        if (_result)
        {
            messageBox.ShowDialog(Language.Get("TweetSheetSuccess", "Social"), true, true);
        }

        else
        {
            messageBox.ShowDialog(Language.Get("TweetSheetFailed", "Social"), true, true);
        }
    }

    /// <summary>
    /// Adds the given coins as they are, shows the count in an unlocalized dialog, and closes it
    /// one second later through DismissMessageBoxWithDelay. The analytics value is the count as
    /// text, for example 50 gives "50".
    /// </summary>
    public virtual void AddTapjoyCoins(int _coins)
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("Adding coins from tapjoy");
        }

        playMan.AddNumCoins(_coins);
        messageBox.ShowDialog("Tapjoy coins earned: " + _coins, true, true);

        StartCoroutine (this.DismissMessageBoxWithDelay(1.0f));
        LogFlurryEvent("TapJoy", "CoinsEarned", string.Empty + _coins);
    }

    /// <summary>
    /// After the delay it dismisses whatever messageBox shows at that moment, which may be a dialog
    /// opened after the timer started.
    /// </summary>
    public virtual IEnumerator DismissMessageBoxWithDelay(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        messageBox.Dismiss();
    }

    /// <summary>
    /// Each of the three public No Ads entry points logs its own Location value and then calls
    /// NoAdsButtonPressed. The location event is therefore logged even when the panel is then
    /// blocked.
    /// </summary>
    public virtual void NoAdsXButtonPressed()
    {
        LogFlurryEvent("NoAds:Show", "Location", "XButton");
        this.NoAdsButtonPressed();
    }

    public virtual void NoAdsCoinsListButtonPressed()
    {
        LogFlurryEvent("NoAds:Show", "Location", "CoinsList");
        this.NoAdsButtonPressed();
    }


    public virtual void NoAdsInfoButtonPressed()
    {
        LogFlurryEvent("NoAds:Show", "Location", "Info");

        this.NoAdsButtonPressed();
    }

    /// <summary>
    /// Opens the No Ads panel unless another modal has already set disableBackgroundButtons.
    /// Otherwise it dims the menu, brings the panel in, and sets noAdsPanelDisplayed and
    /// disableBackgroundButtons, which NoAdsDismissButtonPressed clears again.
    /// </summary>
    private void NoAdsButtonPressed()
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("No Ads Button Pressed");
        }

        if (disableBackgroundButtons)
        {
            return;
        }


        LogFlurryEvent("NoAds:Show", "GameState", string.Empty + gameState);

        menuMaskBlack.ShowMask();

        noAdsPanel.BringIn();
        noAdsPanelDisplayed = true;
        disableBackgroundButtons = true;
    }

    /// <summary>
    /// Undoes NoAdsButtonPressed: dismisses the panel, clears both flags so background buttons
    /// respond again, and fades the black mask out with 0.1.
    /// </summary>
    public virtual void NoAdsDismissButtonPressed()
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("No Ads Button Pressed");
        }

        LogFlurryEvent("NoAds:Dismiss", "GameState", string.Empty + gameState);

        noAdsPanel.Dismiss();
        noAdsPanelDisplayed = false;
        disableBackgroundButtons = false;

        menuMaskBlack.HideMask(0.1f);
    }

    /// <summary>
    /// Logs the intent and leaves the purchase to im.BuyVIP; the panel is not closed here.
    /// </summary>
    public virtual void NoAdsVIPBuyButtonPressed()
    {
        LogFlurryEvent("NoAds:BuyVIP", "GameState", string.Empty + gameState);

        im.BuyVIP();
    }

    /// <summary>
    /// Pairs with HideNeedMoreCoinsPrompt: showing sets needMoreCoinsDialogDisplayed and
    /// disableBackgroundButtons to true around the mask and panel, and hiding sets both back to
    /// false.
    /// </summary>
    public virtual void ShowNeedMoreCoinsPrompt()
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("Need More Coins SHOW");
        }

        needMoreCoinsDialogDisplayed = true;
        menuMaskBlack.ShowMask();
        needMoreCoinsPanel.BringIn();
        disableBackgroundButtons = true;
    }

    public virtual void HideNeedMoreCoinsPrompt()
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("Need More Coins HIDE");
        }

        needMoreCoinsDialogDisplayed = false;

        needMoreCoinsPanel.Dismiss();
        disableBackgroundButtons = false;

        menuMaskBlack.HideMask(0.1f);
    }

    /// <summary>
    /// Moves to the coin menu unless already there. Coming from ShowWinnings, it first clears the
    /// game-over screen; in every other state only the music, state change and prompt hide run.
    /// </summary>
    public virtual void NeedMoreCoinsYesButtonPressed()
    {
        if (getState() != EGameState.CoinMenu)
        {
            if (getState() == EGameState.ShowWinnings)
            {
                if (DebugMode.DEBUG)
                {
                    Debug.Log("Going to coin menu from gameover objectives");
                }

                DisableUI(1.0f);

                // Slides the objectives back button to x -40 over 0.5 s with easeInSine.
                iTween.MoveTo(objectivesGameOverBackButton, iTween.Hash(new object[] {"x", -40, "time", 0.5f, "easetype", iTween.EaseType.easeInSine}));
                HideObjectivesOnMainMenu();

                HideGameOverMenu();			

                sm.HideStats();

                // position returns a Vector3 copy, so x is changed on a local and assigned back;
                // setting transform.position.x directly would not compile.
                Vector3 newBestPos = newBestText.transform.position;
                newBestPos.x = 60.0f;
                newBestText.transform.position = newBestPos;

                audioMan.Play(Music.Title);

                // The menu masks turn on after the ShowMenuMasks(float) coroutine has waited one
                // second.
                StartCoroutine (ShowMenuMasks(1.0f));
            }

            audioMan.Play(Music.Title);
            StartCoroutine (setState(EGameState.CoinMenu));
            HideNeedMoreCoinsPrompt();
        }
    }

    /// <summary>
    /// Scrolls the scroll list on the object named _CoinsList to the stored freeCoinsScrollListPos.
    /// </summary>
    public virtual void FreeCoinsButtonPressed()
    {
        ((UIScrollList)GameObject.Find("_CoinsList").GetComponent(typeof(UIScrollList))).ScrollListTo(freeCoinsScrollListPos);
    }

    /// <summary>
    /// Once-only 2000-coin reward keyed by MrFrog_TwitterPost_RewardGiven; the key is set before
    /// coins are added, and any later call does nothing.
    /// </summary>
    public virtual void TwitterPostRewardCheck()
    {
        if (PlayerPrefs.GetInt("MrFrog_TwitterPost_RewardGiven", 0) == 0)
        {
            PlayerPrefs.SetInt("MrFrog_TwitterPost_RewardGiven", 1);  
            playMan.AddNumCoins(2000);

            if (DebugMode.DEBUG)
            {
                Debug.Log("Twitter Score Post Rewarded : +2000 coins");
            }
        }
    }

    /// <summary>
    /// Same once-only 2000-coin rule under a separate key, so a Twitter post and a Facebook post
    /// can each pay once.
    /// </summary>
    public virtual void FacebookPostSuccessful()
    {
        if (PlayerPrefs.GetInt("MrFrog_FacebookPost_RewardGiven", 0) == 0)
        {
            PlayerPrefs.SetInt("MrFrog_FacebookPost_RewardGiven", 1);  
            playMan.AddNumCoins(2000);

            if (DebugMode.DEBUG)
            {
                Debug.Log("Facebook Score Post Rewarded : +2000 coins");
            }
        }
    }

    /// <summary>
    /// Immediate form; the overload below does the same after a delay and only works when run
    /// through StartCoroutine.
    /// </summary>
    public virtual void ShowMenuMasks()
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("Showing Menu Masks");
        }

        menuMaskTop.active = true;
        menuMaskBottom.active = true;
    }

    /// <summary>
    /// Logs at once, then enables both masks after _delay seconds.
    /// </summary>
    public virtual IEnumerator ShowMenuMasks(float _delay)
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("Showing Menu Masks with DELAY :" + _delay);
        }
				
        yield return new WaitForSeconds(_delay);

        menuMaskTop.active = true;
        menuMaskBottom.active = true;
    }

    /// <summary>
    /// Deactivates both masks, undoing either ShowMenuMasks form.
    /// </summary>
    public virtual void HideMenuMasks()
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("Hiding Menu Masks");
        }

        menuMaskTop.active = false;
        menuMaskBottom.active = false;
    }

    /// <summary>
    /// Closes the skip dialog and clears its flags. When the game is paused, it calls ShowMask(-2f)
    /// on the black mask instead of hiding it.
    /// </summary>
    public virtual void SkipObjectiveCancelPressed()
    {
        skipTalentDialogDisplayed = false;
        skipObjectivePanel.Dismiss();
        disableBackgroundButtons = false;

        if (getState() != EGameState.Paused)
        {
            menuMaskBlack.HideMask(0.1f);
        }

        else
        {
            menuMaskBlack.ShowMask(-2f);
        }
    }

    /// <summary>
    /// Buys the item matching skipTalentNumber 1, 2 or 3. Any other value matches no case and buys
    /// nothing, but the flags are still cleared and the dialog closed.
    /// </summary>
    public virtual void SkipObjectiveOKPressed()
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("BUY SKIP TALENT NO. : " + skipTalentNumber);
        }

        switch (skipTalentNumber)
        {
            case 1:
                {
                    im.BuyItem(EItem.SkipTalentOne);
                    break;
                }

            case 2:
                {
                    im.BuyItem(EItem.SkipTalentTwo);
                    break;
                }

            case 3:
                {
                    im.BuyItem(EItem.SkipTalentThree);
                    break;
                }
        }

        disableBackgroundButtons = false;

        if (getState() != EGameState.Paused)
        {
            menuMaskBlack.HideMask(0.1f);
        }

        else
        {
            menuMaskBlack.ShowMask(-2f);
        }

        skipTalentDialogDisplayed = false;
        skipObjectivePanel.Dismiss();     
    }

    /// <summary>
    /// Sets the price label to pt.GetValue for the key, for example "SkipTalent2Price".
    /// </summary>
    public virtual void UpdatePanelPrice(string _talent)
    {
        skipObjectivePanelPrice.text = pt.GetValue(_talent);
    }

    /// <summary>
    /// Each skip-talent button stores the pending talent in skipTalentNumber, which
    /// SkipObjectiveOKPressed reads to choose the item. This button sets the price before bringing
    /// the panel in; the other two bring the panel in first.
    /// </summary>
    public virtual void SkipTalentOneButtonPressed() 
    {    
        skipTalentDialogDisplayed = true;
        skipTalentNumber = 1;
        menuMaskBlack.ShowMask();
        disableBackgroundButtons = true;

        this.UpdatePanelPrice("SkipTalent1Price");
        skipObjectivePanel.BringIn();
    }

    public virtual void SkipTalentTwoButtonPressed()
    {
        skipTalentDialogDisplayed = true;
        skipTalentNumber = 2;
        skipObjectivePanel.BringIn();
        this.UpdatePanelPrice("SkipTalent2Price");
        menuMaskBlack.ShowMask();
        disableBackgroundButtons = true;
    }

    public virtual void SkipTalentThreeButtonPressed()
    {
        skipTalentDialogDisplayed = true;
        skipTalentNumber = 3;
        skipObjectivePanel.BringIn();
        this.UpdatePanelPrice("SkipTalent3Price");
        menuMaskBlack.ShowMask();
        disableBackgroundButtons = true;
    }

    /// <summary>
    /// Owning DoubleCoins is taken as VIP. Only players without it get the no-ads button enabled
    /// and sent OpenClikBanner with false.
    /// </summary>
    public virtual void AdMobReceiveSuccess()
    {
        if (DebugMode.DEBUG)
        {
            Debug.Log("GC: Admob - got an ad!");
        }

        if (playMan.HasItem(EItem.DoubleCoins))
        {
            if (DebugMode.DEBUG)
            {
                Debug.Log("Player has double coins - assuming VIP, so no ads will be shown");
            }
        }

        else
        {
            if (DebugMode.DEBUG)
            {
                Debug.Log("Player doesn't have double coins - Showing the ad X button!");
            }

            noAdsButton.active = true;

            noAdsButton.SendMessage("OpenClikBanner", false);
        }    
    }

    /// <summary>
    /// With no ad loaded, the no-ads button is hidden whether or not the player is VIP.
    /// </summary>
    public virtual void AdMobReceiveFailed()
    {	
        if (DebugMode.DEBUG)
        {
            Debug.Log("GC: Admob - no ads");

            Debug.Log("Doesnt matter if player is VIP or not, we're not showing the button");
               
        }

        noAdsButton.active = false;
    }

    /// <summary>
    /// Only logs the TapJoyDailyAdShown analytics event.
    /// </summary>
    public virtual void TapJoyDailyRewardShowing()
    {
        this.LogFlurryEvent("TapJoyDailyAdShown");		
    }

    /// <summary>
    /// Each generator class below runs one coroutine as an explicit state machine. The generator
    /// stores the GameControl and any arguments, and GetEnumerator builds a fresh enumerator from
    /// them, so each enumeration starts in the default case. In MoveNext, Yield(n, value) records
    /// state n and returns value to Unity, so the next call resumes in case n. YieldDefault(1)
    /// marks the run finished, and case 1 then keeps returning false.
    /// </summary>
    [Serializable]
    internal sealed class MoreAppsUnavailableGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal GameControl self;

        public MoreAppsUnavailableGenerator(GameControl self_)
        {
            this.self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new GameControl.MoreAppsUnavailableGenerator.MoreAppsUnavailableEnumerator(self);
        }

        [Serializable]
        internal sealed class MoreAppsUnavailableEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal GameControl self;

            public MoreAppsUnavailableEnumerator(GameControl self_)
            {
                this.self = self_;
            }

            /// <summary>
            /// Shows an English-only unavailable message, waits 1.5 seconds, then dismisses it on
            /// the following step.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            if (DebugMode.DEBUG)
                            {
                                Debug.LogWarning("AUTO LANGUAGE NOT ENABLED HERE-English Only");
                            }

                            self.messageBox.ShowDialog("More Apps not available,\n try again later", true, true);
                            return Yield(2, new WaitForSeconds(1.5f));
                        }
                    case 2:
                        {
                            self.messageBox.Dismiss();
                            YieldDefault(1);
                            return false;
                        }

                    case 1:
                        {
                            return false;
                        }                   
                }
            }
        }
    }


    [Serializable]
    internal sealed class ShowInterstitialDelayedGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal string location;

        internal float delay;

        internal GameControl self;

        public ShowInterstitialDelayedGenerator(string _location, float _delay, GameControl self_)
        {
            this.location = _location;
            this.delay = _delay;
            this.self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new GameControl.ShowInterstitialDelayedGenerator.ShowInterstitialDelayedEnumerator(location, delay, self);
        }

        [Serializable]
        internal sealed class ShowInterstitialDelayedEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal string location;

            internal float delay;

            internal GameControl self;

            public ShowInterstitialDelayedEnumerator(string _location, float _delay, GameControl self_)
            {
                this.location = _location;
                this.delay = _delay;
                this.self = self_;
            }

            /// <summary>
            /// The first step yields a wait of delay seconds; the second calls ShowInterstitial
            /// with the stored location and finishes.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            return Yield(2, new WaitForSeconds(delay));
                        }
                    case 2:
                        {
                            self.ShowInterstitial(location);
                            YieldDefault(1);
                            return false;
                        }
                    case 1:
                        {
                            return false;
                        }
                }
            }
        }
    }


    /// <summary>
    /// Waits while play is in progress, then calls GoUp once.
    /// </summary>
    [Serializable]
    internal sealed class GoUpWhenNotPlayingGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal GameControl self;

        public GoUpWhenNotPlayingGenerator(GameControl self_)
        {
            this.self = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new GameControl.GoUpWhenNotPlayingGenerator.GoUpWhenNotPlayingEnumerator(self);
        }

        [Serializable]
        internal sealed class GoUpWhenNotPlayingEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal EGameState state;

            internal GameControl self;

            public GoUpWhenNotPlayingEnumerator(GameControl self_)
            {
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            break;
                        }
                    default:
                        {
                            // Picks a new shakeDelay between 10 and 20 each time the coroutine
                            // starts.
                            self.shakeDelay = UnityEngine.Random.Range(10f, 20f);
                            state = self.getState();

                            if (DebugMode.DEBUG)
                            {
                                Debug.Log("MyState : " + state);
                            }

                            break;
                        }
                }

                // While the last state read is PlayGame, Encore or Paused, it reads the state
                // again and yields null to wait a frame; case 2 comes back to this check. Example:
                // if reads return Paused, Paused, GameOver, the first two steps yield, and the
                // third sees GameOver and calls GoUp.
                if (state == EGameState.PlayGame || state == EGameState.Encore || state == EGameState.Paused)
                {
                    state = self.getState();
                    return YieldDefault(2);
                }

                self.GoUp();
                YieldDefault(1);
                return false;
            }
        }
    }


    [Serializable]
    internal sealed class MoveMainMenuIntoPlaceGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal float timeDelay;

        internal GameControl self;

        public MoveMainMenuIntoPlaceGenerator(float _timeDelay, GameControl self_)
        {
            this.timeDelay = _timeDelay;
            this.self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new GameControl.MoveMainMenuIntoPlaceGenerator.MoveMainMenuIntoPlaceEnumerator(timeDelay, self);
        }

        [Serializable]
        internal sealed class MoveMainMenuIntoPlaceEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal float timeDelay;

            internal GameControl self;

            public MoveMainMenuIntoPlaceEnumerator(float _timeDelay, GameControl self_)
            {
                this.timeDelay = _timeDelay;
                this.self = self_;
            }

            /// <summary>
            /// Waits timeDelay, places and reveals the main menu and its animated parts, waits
            /// another 1.5 seconds, then turns the menu masks on.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            if (DebugMode.DEBUG)
                            {
                                Debug.LogWarning("Moving Main menu Into Place");
                            }

                            return Yield(2, new WaitForSeconds(timeDelay));
                        }
                    case 2:
                        {
                            // The menu base is moved to the world origin before being activated.
                            self.mainMenuBase.transform.position = Vector3.zero;

                            self.mainMenuBase.SetActiveRecursively(true);

                            // Hides this badge's renderer right after SetActiveRecursively(true)
                            // has turned everything on.
                            GameObject.Find("ShopMainMenuTalentBadge").renderer.enabled = false;

                            self.RefreshOptionsDisplay();

                            self.spotLight.BringIn();
                            self.backBoard.BringIn();
                            self.frogText.BringIn();
                            self.misterText.BringIn();
                            self.frog.BringIn();

                            self.ShowFlowers();
                            self.mm.Show("PlayButton");

                            self.objectivesButton.BringIn();
                            self.tutorialButtonNew.BringIn();
                            self.creditsButtonNew.BringIn();
                            self.gameCenterButton.BringIn();
                            self.bigCircle.BringIn();
                            self.shopButton.BringIn();

                            // On the UsingIPhoneFive layout, the options menu and more-games
                            // button slide to y 30.5 over 1.7 s after a 0.7 s delay instead of
                            // using BringIn.
                            if (self.UsingIPhoneFive())
                            {
                                iTween.MoveTo(self.optionsMenu.gameObject, iTween.Hash(new object[] 
                                    {"y", 30.5f,
                                        "time", 1.7f,
                                        "delay", 0.7f,
                                        "easetype", iTween.EaseType.easeOutSine}));

                                iTween.MoveTo(self.moreGames.gameObject, iTween.Hash(new object[] 
                                    {"y", 30.5f,
                                        "time", 1.7f,
                                        "delay", 0.7f,
                                        "easetype", iTween.EaseType.easeOutSine}));
                            }

                            else
                            {
                                self.moreGames.BringIn();
                                self.optionsMenu.BringIn();
                            }

                            // The masks appear 1.5 seconds after these animations start.
                            return Yield(3, new WaitForSeconds(1.5f));
                        }
                    case 3:
                        {
                            self.ShowMenuMasks();
                            YieldDefault(1);
                            return false;
                        }
                    case 1:
                        {
                            return false;
                        }

                }
            }
        }
    }


    [Serializable]
    internal sealed class EndLevelGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal GameControl self;

        public EndLevelGenerator(GameControl self_)
        {
            this.self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new GameControl.EndLevelGenerator.EndLevelEnumerator(self);
        }

        [Serializable]
        internal sealed class EndLevelEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal GameControl self;

            public EndLevelEnumerator(GameControl self_)
            {
                this.self = self_;
            }

            /// <summary>
            /// Chooses what follows a level from the tutorial flags. Quitting the tutorial sets
            /// QuitTutorial, cleans up, and after one second sets MainMenu in case 2. A finished
            /// tutorial retries into StartGame. Any other level goes to GameOver. Only the quit
            /// path waits.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            self.StartCoroutine(self.setState(EGameState.MainMenu));
                            YieldDefault(1);
                            return false;
                        }
                    default:
                        {
                            if (DebugMode.DEBUG)
                            {
                                Debug.Log("GC: ENDLEVEL");
                            }

                            // Both flags are cleared on every level end, before any branch runs.
                            self.doHappyEnding = false;

                            self.battleList.encoreModeNoTimeBugs = false;

                            if (self.playTutorial)
                            {
                                if (self.quitTutorial)
                                {
                                    self.StartCoroutine(self.setState(EGameState.QuitTutorial));//so we know if we are skipping the tutorial and going to main menu without listening to its end dialog
                                    self.quitTutorial = false;
                                    self.playTutorial = false;
                                    self.BackToMainMenu();
                                    self.doFreezeEffect = false;
                                    self.StartCoroutine(self.freezeImage.HideFreeze());
                                    self.HideFreezeMessage();
                                    self.audioMan.StopFreezeMusic();

                                    return Yield(2, new WaitForSeconds(1.0f));
                                }

                                // A tutorial that ends without quitting restarts straight into a
                                // new game and clears the freeze effect.
                                self.PauseMenuRetryButtonPressed();
                                self.playTutorial = false;
                                self.StartCoroutine(self.setState(EGameState.StartGame));
                                self.doFreezeEffect = false;
                                self.StartCoroutine(self.freezeImage.HideFreeze());
                                self.HideFreezeMessage();
                                self.audioMan.StopFreezeMusic();
                                self.tutorialBackButton.Dismiss();
                                // Starts SetShouldBeHidden with 0.5 on the back button's
                                // BackButtonFix component after dismissing it.
                                self.StartCoroutine(((BackButtonFix)self.tutorialBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeHidden(0.5f));

                                if (self.UsingIPhoneFive())
                                {
                                    // Only on the UsingIPhoneFive layout, the status bar moves to
                                    // y 5.136258 over 0.66 s after a 2 s delay.
                                    iTween.MoveTo(self.utilitiesStatusBar.gameObject, iTween.Hash(new object[] 
                                    {
                                        "y", 5.136258f,
                                        "time", 0.66f,
                                        "delay", 2.0f
                                    }));
                                }
                            }

                            else
                            {
                                self.StartCoroutine(self.setState(EGameState.GameOver));
                            }

                            // The finished-tutorial and normal game-over paths both end on the
                            // first step without waiting.
                            YieldDefault(1);
                            return false;
                        }
                }
            }
        }
    }


    [Serializable]
    internal sealed class ShowGameOverMenuGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal GameControl self;

        public ShowGameOverMenuGenerator(GameControl self_)
        {
            this.self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new GameControl.ShowGameOverMenuGenerator.ShowGameOverMenuEnumerator(self);
        }

        [Serializable]
        internal sealed class ShowGameOverMenuEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal GameControl self;

            public ShowGameOverMenuEnumerator(GameControl self_)
            {
                this.self = self_;
            }

            /// <summary>
            /// Waits 0.25 seconds, then moves the game-over menu to gameOverMenuPos over one second
            /// with easeOutSine and shows the status bar.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            return Yield(2, new WaitForSeconds(0.25f));
                        }
                    case 2:
                        {
                            iTween.MoveTo(self.gameOverMenu, iTween.Hash(new object[] {"position", self.gameOverMenuPos, "time", 1.0f, "easetype", iTween.EaseType.easeOutSine}));
                            self.ShowStatusBar();

                            YieldDefault(1);
                            return false;
                        }

                    case 1:
                        {
                            return false;
                        }
                }
            }
        }
    }




    [Serializable]
    internal sealed partial class IndexedCoroutineGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal GameControl self;

        public IndexedCoroutineGenerator(GameControl self_)
        {
            this.self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new GameControl.IndexedCoroutineGenerator.IndexedCoroutineEnumerator(self);
        }

        [Serializable]
        internal sealed partial class IndexedCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal int index;

            internal GameControl self;

            public IndexedCoroutineEnumerator(GameControl self_)
            {
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // The first step starts the count and waits one frame.
                            index = 0;
                            return Yield(2, null);
                        }
                    case 2:
                        {
                            // On the step after the frame wait, index goes from 0 to 1 and the
                            // enumerator finishes.
                            index++;
                            YieldDefault(1);
                            return false;
                        }

                    case 1:
                        {
                            return false;
                        }
                }
            }
        }
    }
}
