/*
 * Drives a fight scene from start to result. Awake counts the level start, reports it and the game
 * mode to AppMetrica, and hides the joystick and release button; setting startFight later turns
 * them back on and starts each player's Controll. Update keeps the level timer, handles clicks on
 * colliders tagged Button through a 2D raycast, and calls Victory when deathNum equals deathForWin
 * unless gameEnd is set. Victory and Defeat report the result, hide the Canvas, put an end panel
 * under the camera and pass rewards to GetResources on that panel's resurces object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainConfig : MonoBehaviour {
        /// <summary>
        /// The mode flags choose the analytics label and which reward branch runs. At most one may
        /// be set, because a second Add of game_mode in Awake throws.
        /// </summary>
        public bool StoryMode;
        public bool multiplayerMode;
        public bool survival;

        public GameObject[] players;

        public bool startFight;

        /// <summary>
        /// Victory fires when deathNum equals deathForWin. A deathForWin of 0 becomes
        /// players.Length - 1 in Start, for example 4 with five players.
        /// </summary>
        public int deathNum;
        public int deathForWin;

        public GameObject victoryMainPrefab;
        public GameObject defeatMainPrefab;
        /// <summary>
        /// Set by Victory and Defeat so that the check in Update stops calling Victory.
        /// </summary>
        bool gameEnd;

        GameObject joy;
        GameObject releaseButton;
        float levelTime;

        GameObject Canvas;
        GameObject t_death;
        /// <summary>
        /// End panel built in Victory's Dialog branch. Victory hides it, and the chest-panel
        /// buttons show it again.
        /// </summary>
        GameObject tempWin;

        void Awake()
        {
            joy = GameObject.Find("Joystick");
           
            Canvas = GameObject.Find("Canvas");

            if (survival)
            {
                t_death = GameObject.Find("t_death");
            }

            // The counter is bumped before reporting, so level_count includes this start.
            PlayerPrefs.SetInt("numLvlPlayer", PlayerPrefs.GetInt("numLvlPlayer") + 1);


            Dictionary<string, object> myDict = new Dictionary<string, object>();
            Dictionary<string, object> chose = new Dictionary<string, object>();
            // An unrecognised MultiplayerMode string adds no game_mode, so the mode event goes out
            // with an empty dictionary.
            if (StoryMode)
            {
                chose.Add("game_mode", "Story");
            }
            if (multiplayerMode)
            {
                if (PlayerPrefs.GetString("MultiplayerMode") == "multiplayer1v1")
                {
                    chose.Add("game_mode", "multiplayer_1v1");
                }

                if (PlayerPrefs.GetString("MultiplayerMode") == "multiplayer5")
                {
                    chose.Add("game_mode", "multiplayer_5players");
                }

                if (PlayerPrefs.GetString("MultiplayerMode") == "multiplayer5nw")
                {
                    chose.Add("game_mode", "multiplayer_5_noWeapon");
                }
            }
            if (survival)
            {
                chose.Add("game_mode", "Survival");
            }

            myDict.Add("level_count", PlayerPrefs.GetInt("numLvlPlayer"));
            AppMetrica.Instance.ReportEvent("level_start", myDict);
            AppMetrica.Instance.ReportEvent("game_mode_started", chose);
            AppMetrica.Instance.SendEventsBuffer();

            releaseButton = GameObject.Find("releaseButton");

            // Controls stay off until StartFight, which runs through the startFight flag in
            // Update.
            joy.active = false;
            if (releaseButton)
            {
                releaseButton.GetComponent<UnityEngine.UI.Button>().enabled = false;
            }
        }

        // Use this for initialization
        void Start() {
                if (deathForWin == 0)
                {
                        deathForWin = players.Length-1;
                }

                // Both checks clear noads; the survival check needs StoryLevel to parse as an
                // integer.
                if (StoryMode && PlayerPrefs.GetString("StoryLevel") == "3")
                {
                    PlayerPrefs.SetInt("noads", 0);
                }

                if (survival && int.Parse(PlayerPrefs.GetString("StoryLevel")) < 3)
                {
                    PlayerPrefs.SetInt("noads", 0);
                }

                // continue is reset so that this level's reports start from 0.
                PlayerPrefs.SetInt("continue", 0);

                Constant.instance.setScene(2);
        }

        void StartFight()
        {
            joy.active = true;
            if (releaseButton)
            {
                releaseButton.GetComponent<UnityEngine.UI.Button>().enabled = true;
            }

            // Every entry needs a Controll component.
            foreach (GameObject unit in players)
            {
                unit.GetComponent<Controll>().StartFight();
            }
        }

        /// <summary>
        /// Zero means idle. A positive value means a next-level load is pending, and the value
        /// counts up in seconds.
        /// </summary>
        float timerNextLevel;
       
        // Update is called once per frame
        void Update() {
            // Time.deltaTime is scaled, so time spent paused at timeScale 0 is left out of the
            // reported time.
            levelTime += Time.deltaTime;

            // b_nextLevel arms this at 0.01. After about 1.6 seconds it loads the scene named by
            // StoryLevel, which Victory has already advanced. From level 18 on, Range(18, 23)
            // picks one of scenes 18 to 22. Resetting to 0 prevents a second load.
            if (timerNextLevel > 0)
            {
                timerNextLevel += Time.deltaTime;
                if (timerNextLevel > 1.6f)
                {
                    if (int.Parse(PlayerPrefs.GetString("StoryLevel")) < 18)
                    {
                        Application.LoadLevel(PlayerPrefs.GetString("StoryLevel"));
                    }
                    else
                    {
                        Application.LoadLevel(("" + Random.Range(18, 23)));
                    }

                    timerNextLevel = 0;

                }
            }

            // One-shot trigger: any code or the inspector setting it true starts the fight on the
            // next frame.
            if (startFight)
            {
                StartFight();
                startFight = false;
            }

            // While players[0] is alive, destroyed entries are replaced by it, so later calls
            // through the array do not reach destroyed objects. In Unity, destroyed objects
            // compare equal to null.
            int i = 0;
            foreach (GameObject unit in players)
            {
                if (players[0] != null)
                {
                    if (unit == null)
                    {
                        players[i] = players[0];
                    }
                }
                i++;
            }


            // Update still runs while timeScale is 0, so pause and dialog buttons work while the
            // game is frozen. Only colliders tagged Button react, and each is matched by its
            // object name.
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit2D hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.mousePosition));
                if (hit)
                {
                    Debug.Log(hit.collider.name);
                    if (hit.collider.tag == "Button")
                    {
                        // A new ButtonClickEffect is added on every click of any Button.
                        hit.collider.gameObject.AddComponent<ButtonClickEffect>();

                        // Both rating answers restore the Canvas, unfreeze time, report a score of
                        // 5 or 1 and destroy the rating panel. Only the good answer opens the
                        // store page.
                        if (hit.collider.name == "b_rateIt")
                        {
                            PlayerPrefs.SetInt("RateIts", 100);
                            Canvas.active = true;

                            Dictionary<string, object> myDict = new Dictionary<string, object>();
                            myDict.Add("rate_result", 5);
                            AppMetrica.Instance.ReportEvent("rate_us", myDict);

                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.IxveVik.stickman.ragdoll");
                            Time.timeScale = 1;
                            Destroy(GameObject.Find("RateItPanel"));

                        }

                        if (hit.collider.name == "b_ratebad")
                        {
                            // A bad rating copies bigTimer into RateTimer.
                            PlayerPrefs.SetInt("RateTimer", PlayerPrefs.GetInt("bigTimer"));
                            Canvas.active = true;

                            Dictionary<string, object> myDict = new Dictionary<string, object>();
                            myDict.Add("rate_result", 1);
                            AppMetrica.Instance.ReportEvent("rate_us", myDict);

                            Time.timeScale = 1;
                            Destroy(GameObject.Find("RateItPanel"));

                        }

                        if (hit.collider.name == "b_exit")
                        {
                            Debug.Log("b_exit");
                            Time.timeScale = 1;

                            Dictionary<string, object> myDict = new Dictionary<string, object>();

                            myDict.Add("level_count", PlayerPrefs.GetInt("numLvlPlayer"));
                            myDict.Add("result", "leave");
                            myDict.Add("time", (int)levelTime);

                            // progress is the percentage of hp to maxHp on the Stats of
                            // players[1]'s parent, so players[1] must have a parent that carries
                            // Stats.
                            if (players.Length > 1)
                            {
                                myDict.Add("progress", (int)((players[1].transform.parent.gameObject.GetComponent<Stats>().hp / players[1].transform.parent.gameObject.GetComponent<Stats>().maxHp) * 100));
                            }

                            myDict.Add("continue", PlayerPrefs.GetInt("continue"));
                            AppMetrica.Instance.ReportEvent("level_finish", myDict);
                            AppMetrica.Instance.SendEventsBuffer();

                            Application.LoadLevel("MainMenu");
                        }

                        if (hit.collider.name == "b_play")
                        {
                            Time.timeScale = 1;
                            // Undoes PauseStart. The pause menu is pushed 999 units up out of view
                            // rather than destroyed, so PauseStart can find and reuse it.
                            GameObject.Find("pauseMenu").transform.localPosition = Vector3.up * 999;
                            Canvas.active = true;
                            Constant.instance.openInsert(1);

                        }

                        if (hit.collider.name == "b_nextLevel")
                        {
                            GameObject.Find("ADS").SendMessage("ShowInterstitial","next_level");
                            // The scene load happens later in Update. Meanwhile the panel two
                            // levels above the button is shifted 9999 units right, out of view.
                            timerNextLevel = 0.01f;
                            hit.collider.transform.parent.transform.parent.transform.localPosition += Vector3.right * 9999;
                            Constant.instance.openInsert(1);
                        }

                        if (hit.collider.name == "b_restart")
                        {
                            GameObject.Find("ADS").SendMessage("ShowInterstitial","restart_level");
                            // Reloads the current scene by its index.
                            Application.LoadLevel(Application.loadedLevel);
                            Constant.instance.openInsert(1);

                        }

                        if (hit.collider.name == "b_receive2")
                        {
                            GameObject.Find("ADS").SendMessage("ShowRewarded", "get_resources_playmode");
                        }

                        // The four chest-panel buttons remove the chest panel and show tempWin
                        // again, so they rely on Victory having set tempWin.
                        if (hit.collider.name == "b_receiveScroll")
                        {
                            GameObject.Find("ADS").SendMessage("ShowRewarded", "get_scroll_playmode");
                            Destroy(GameObject.Find("ChestOpenScrollInGame(Clone)"));
                            tempWin.active = true;
                        }

                        if (hit.collider.name == "b_destroyParent")
                        {                          
                            Destroy(GameObject.Find("ChestOpenInGame(Clone)"));
                            tempWin.active = true;
                        }

                        if (hit.collider.name == "b_equip")
                        {
                            // The weapon pref stores lastItem as a string.
                            PlayerPrefs.SetString("weapon", "" + PlayerPrefs.GetInt("lastItem"));
                            Destroy(GameObject.Find("ChestOpenInGame(Clone)"));
                            tempWin.active = true;
                        }

                        if (hit.collider.name == "b_destroyParent2")
                        {
                            Destroy(GameObject.Find("ChestOpenScrollInGame(Clone)"));
                            tempWin.active = true;
                        }

                        // Closes the panel two levels above the button and unfreezes time. The
                        // no-revive variant also calls DoDamage(1, 1) on HERO first.
                        if (hit.collider.name == "b_notNeed")
                        {
                            Destroy(hit.collider.transform.parent.transform.parent.gameObject);
                            Time.timeScale = 1;
                        }

                        if (hit.collider.name == "b_notNeedRevive")
                        {
                            GameObject.Find("HERO").GetComponent<Stats>().DoDamage(1, 1);
                            Destroy(hit.collider.transform.parent.transform.parent.gameObject);
                            Time.timeScale = 1;
                        }

                        if (hit.collider.name == "b_receiveRevive")
                        {
                            // The button is removed before the rewarded ad is requested, so it
                            // cannot be pressed again.
                            Destroy(hit.collider.transform.gameObject);
                            GameObject.Find("ADS").SendMessage("ShowRewarded", "receive_revive");
                        }
                    }
                }
            }

            if (survival)
            {
                // The survival death counter is redrawn every frame.
                t_death.GetComponent<TextMesh>().text = "" + deathNum;
            }

            if (deathForWin == deathNum && gameEnd == false)
            {
                Victory();
              
            }
        }

        public void Victory()
        {
        

            Dictionary<string, object> myDict = new Dictionary<string, object>();

            // A win reports progress 100 whenever there is more than one player.
            myDict.Add("level_count", PlayerPrefs.GetInt("numLvlPlayer"));
            myDict.Add("result", "win");
            myDict.Add("time", (int)levelTime);

            if (players.Length > 1)
            {
                myDict.Add("progress", 100);
            }

            myDict.Add("continue", PlayerPrefs.GetInt("continue"));
            AppMetrica.Instance.ReportEvent("level_finish", myDict);
            AppMetrica.Instance.SendEventsBuffer();
    

        // With gameEnd set, later frames skip the win check in Update.
        gameEnd = true;
            PlayerPrefs.SetInt("lastWin", 1);


            if (GameObject.Find("Canvas"))
            {
                GameObject.Find("Canvas").active = false;
            }

            GameObject temp;
            // A victoryMainPrefab named Dialog is treated as an object already in the scene. It is
            // activated, and the endLevelPref of its NewWeaponBonus, or else of its
            // NewWeaponBonusScroll, is spawned and kept in tempWin. Any other name is spawned as
            // the panel itself. Both panels end up parented to the camera at its local origin.
            if (victoryMainPrefab.name != "Dialog")
            {
                temp = Instantiate(victoryMainPrefab, Camera.main.transform.position, victoryMainPrefab.transform.rotation);
                temp.transform.parent = Camera.main.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.name = "victoryMainPrefab";
            }
            else
            {
                victoryMainPrefab.active = true;
                if (victoryMainPrefab.GetComponent<NewWeaponBonus>())
                {
                    temp = Instantiate(victoryMainPrefab.GetComponent<NewWeaponBonus>().endLevelPref, Camera.main.transform.position, victoryMainPrefab.transform.rotation);

                }
                else
                {
                    temp = Instantiate(victoryMainPrefab.GetComponent<NewWeaponBonusScroll>().endLevelPref, Camera.main.transform.position, victoryMainPrefab.transform.rotation);

                }
                temp.transform.parent = Camera.main.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.name = "victoryMainPrefab";
                tempWin = temp;
            }








            if (StoryMode)
            {
                // StoryLevel is advanced before the rewards are computed, so StoryModeRes scales
                // gold and gems by the new level: beating level 4 rolls gold from 1250 up to 2500.
                string nextLevel = "" + (int.Parse(PlayerPrefs.GetString("StoryLevel")) + 1);
                PlayerPrefs.SetString("StoryLevel", nextLevel);
             
               temp.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().StoryModeRes();

                // StoryLevel has just been advanced, so this runs after beating level 10. It sets
                // showOnline and adds textOnlineUnlocked.
                if (PlayerPrefs.GetString("StoryLevel") == "11")
                {
                    GameObject.Find("t_onlineUnlocked").AddComponent<textOnlineUnlocked>();
                    PlayerPrefs.SetInt("showOnline",1);
                }
            }


            if (multiplayerMode)
            {
                PlayerPrefs.SetInt("wins", PlayerPrefs.GetInt("wins") + 1);
                
                // Rank grows by 9 to 21, since the integer Range excludes 22. winCoef rises by one
                // per win up to 15, and Defeat lowers it by one down to no less than 0.
                PlayerPrefs.SetInt("rank", PlayerPrefs.GetInt("rank") + UnityEngine.Random.Range(9, 22));
                temp.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().MultiplayerModeRes(1);

                if (PlayerPrefs.GetInt("winCoef")<15)
                {
                    PlayerPrefs.SetInt("winCoef", PlayerPrefs.GetInt("winCoef") + 1);
                }
            }
            // In the Dialog branch the end panel is hidden here, and a chest-panel button in
            // Update shows it again.
            if (tempWin != null)
            {
                tempWin.active = false;
            }
        }

        public void Defeat()
        {
            // Matches Victory's report, but with result lose and the actual hp progress of
            // players[1]'s parent.
            Dictionary<string, object> myDict = new Dictionary<string, object>();

            myDict.Add("level_count", PlayerPrefs.GetInt("numLvlPlayer"));
            myDict.Add("result", "lose");
            myDict.Add("time", (int)levelTime);

            if (players.Length > 1)
            {
                myDict.Add("progress", (int)((players[1].transform.parent.gameObject.GetComponent<Stats>().hp / players[1].transform.parent.gameObject.GetComponent<Stats>().maxHp) * 100));
            }


            myDict.Add("continue", PlayerPrefs.GetInt("continue"));
            AppMetrica.Instance.ReportEvent("level_finish", myDict);
            AppMetrica.Instance.SendEventsBuffer();
            PlayerPrefs.SetInt("lastWin", 0);


            gameEnd = true;

            GameObject.Find("Canvas").active = false;

           

         // The defeat panel needs a victoryMainPrefab component whose resurces object carries
         // GetResources for the mode branches below.
         GameObject temp = Instantiate(defeatMainPrefab, Camera.main.transform.position, defeatMainPrefab.transform.rotation);
            temp.transform.parent = Camera.main.transform;
            temp.transform.localPosition = Vector3.zero;
            temp.name = "defeatMainPrefab";



            if (StoryMode)
            {
                temp.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().StoryModeResDefeat();
            }


            if (multiplayerMode)
            {

                PlayerPrefs.SetInt("lose", PlayerPrefs.GetInt("lose") + 1);
                // Applies the loss table of MultiplayerModeRes.
                temp.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().MultiplayerModeRes(2);

                if (PlayerPrefs.GetInt("winCoef") > 0)
                {
                    PlayerPrefs.SetInt("winCoef", PlayerPrefs.GetInt("winCoef") - 1);
                }
            }

            // Victory has no survival branch, so survival rewards come only from here and scale
            // with deathNum. SurvDeath keeps the best count reached.
            if (survival)
            {
                temp.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().SurvivalModeRes(deathNum);

                if (PlayerPrefs.GetInt("SurvDeath") < deathNum)
                {
                    PlayerPrefs.SetInt("SurvDeath", deathNum);
                }
            }


            
        }

        /// <summary>
        /// Hides the Canvas, moves the pause menu under the camera at its origin and freezes time.
        /// The b_play button reverses all of this.
        /// </summary>
        public void PauseStart()
        {
            Canvas.active = false;
            GameObject.Find("pauseMenu").transform.parent = Camera.main.transform;
            GameObject.Find("pauseMenu").transform.localPosition = Vector3.zero;
            Time.timeScale = 0;

            Constant.instance.openInsert(1);
        }
    }
