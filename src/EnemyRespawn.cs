/*
 * Runs one level of an endless runner: each frame it advances a time-based score, and on two
 * cooldowns it clones enemy and building prefabs, setting up each clone's movement and animation
 * components before it acts. Score tiers choose how many enemy kinds can appear and raise
 * Time.timeScale, while hits reported through upgradeScore add coins and feed the mission checks.
 * Death flows from setGameOver to DieFinish, which freezes time, prices a paid resume and saves
 * progress to PlayerPrefs. Pause, resume, home and tutorial buttons are wired as sprite input
 * callbacks in Start. A first run with no saved best score shows three tutorial pages before
 * spawning begins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using PlayHaven;

public class EnemyRespawn : MonoBehaviour
{

    /// <summary>
    /// Length in seconds of each FPS sampling window; Update averages the per-frame FPS over it and
    /// then starts a new window.
    /// </summary>
    public float updateInterval = 0.5f;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    /// <summary>
    /// Seconds of scaled game time between enemy waves; Update compares Time.time against timer, so
    /// a higher timeScale shortens the real-time gap and a zero timeScale stops spawning.
    /// </summary>
    public float cooldown = 2;
    /// <summary>
    /// Same rule for buildings, measured against timerBuilding.
    /// </summary>
    public float cooldownBuilding = 10;

    void Awake()
    {
        // Releases assets no longer referenced before the level starts; the frame-rate cap is set
        // here and again in Start.
        Resources.UnloadUnusedAssets();
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Replaced in Start by one built from the saved mission level, so any Inspector value is lost.
    /// Completion is checked against score in Update and against hits in upgradeScore.
    /// </summary>
    public Mission mission;
    public OTSprite missionPanel;
    public OTTextSprite missionPanelDescritpion;

    public GameObject enemyProto;
    public GameObject enemyProtoHorse;
    public GameObject enemyProtoTop;
    public GameObject enemyTopBase;
    public GameObject enemyTopBullet;
    public GameObject enemyFireman;
    public GameObject enemyFire;
    public GameObject enemyRed;
    public GameObject enemyArrowMan;
    public GameObject enemyArrow;

    /// <summary>
    /// Each enemy kind has a world position passed to Instantiate and a matching ...2d value that
    /// is assigned to its OT sprite position right after, because the sprite position is set
    /// separately from the clone's transform.
    /// </summary>
    private Vector2 respawnPositionOne = new Vector2(895.06f, -248.85f);
    private Vector2 respawnPositionRed = new Vector2(895.06f, -248.85f);
    private Vector2 respawnPositionTwo = new Vector2(895.06f, -193.05f);
    private Vector2 respawnPositionTop = new Vector2(839f, -250.97f);
    private Vector2 respawnPositionBase = new Vector2(761f, -292.50f);
    private Vector2 respawnPositionArrowMan = new Vector2(895.06f, -220f);
    private Vector2 respawnPositionArrow = new Vector2(800f, -195.4356f);
    private Vector2 respawnPositionBulett = new Vector2(747f, -247.00f);
    private Vector2 respawnPositionFireman = new Vector2(1802.05f, -244.1286f);
    private Vector2 respawnPositionFireOT = new Vector2(1730.22f,-245.5f);
    private Vector2 respawnPositionOne2d = new Vector2(724.848f, -207.2f);
    private Vector2 respawnPositionRed2d = new Vector2(724.848f, -195f);
    private Vector2 respawnPositionTwo2d = new Vector2(724.848f, -199.3f);
    private Vector2 respawnPositionTop2d = new Vector2(724.848f, -250.97f);
    private Vector2 respawnPositionTopMan2d = new Vector2(724.848f, -250.97f);
    private Vector2 respawnPositionTopBase2d = new Vector2(724.848f, -250.97f);
    private Vector2 respawnPositionFireman2d = new Vector2(1802.05f, -244.1286f);
    private Vector2 respawnPositionFireOT2d = new Vector2(1730.22f, -245.5f);
    private Vector2 respawnPositionArrowManOT2d = new Vector2(724.848f, -195f);

    public GameObject buildingProto;
    public GameObject buildingProtoBaracka;
    public GameObject buildingLong;
    public GameObject buildingLongDuplex;
    public GameObject buildingLongDuplexAdds;
    public GameObject buildingB5;
    public GameObject buildingB5Adds;
    public GameObject buildingB4;
    public GameObject buildingB4Adds;
    public GameObject buildingB4Adds2; 
    public GameObject buildingGate;

    public OTSprite resumeHome;

    public OTSprite nightBackgroud;

    public GameObject buttonInvisibility;
    public GameObject buttonDragon;

    public OTAnimatingSprite zmajFireStrike;

    /// <summary>
    /// Counts building spawns so that every fifth one becomes a gate.
    /// </summary>
    private int numOfBuildings = 0;
    public int buildingResapwnMax = 0;

    /// <summary>
    /// GUI objects hidden on death, pause and tutorial and shown again on resume; PauseGame skips
    /// the last entry, so that one keeps its state while paused.
    /// </summary>
    public GameObject[] activeGUI;

    /// <summary>
    /// Exclusive upper bound for the enemy kind roll in spawnEnemy, set before every wave by
    /// calculateEnemyRespawnHierarchy; 2 allows only the first two kinds, 6 allows all six.
    /// </summary>
    private int maxSpawnEnemy;
    private float timer = 0;
    /// <summary>
    /// Time-based score recomputed each frame in Update; it also drives difficulty, the night fade,
    /// meter missions, the resume price and the saved scoreboard.
    /// </summary>
    private int currentScore = 0;
    private float timerBuilding = 0;

    public OTTextSprite scoreLabel;
    public OTTextSprite multipleLabel;

    public OTTextSprite fpss;

    /// <summary>
    /// Grows by 3 for each hit in upgradeScore and nowhere else in this class, so coins / 3 is the
    /// number of hits this run; it is added to stored coins only in backHome.
    /// </summary>
    private int coins = 0;
    public OTTextSprite earnedCoins;
    public OTTextSprite hits;
    public OTTextSprite hitsHeader;
    /// <summary>
    /// Hit counter that resetHits clears, unlike coins, so it counts hits since the last reset.
    /// </summary>
    private int hitsInt = 0;

    public SamuraiMovement samurai;

    public OTSprite gameOverPanel;
    public OTSprite home;
    public OTSprite contine;
    public OTTextSprite resumeNeed;
    public OTTextSprite coinsInLevel;
    public OTTextSprite coinsInLevelPause;
    public OTTextSprite scoreGO;


    public OTSprite pausePanel;
    public OTSprite pauseButton;
    public OTSprite resumeButton;
    public bool pause = false;

    /// <summary>
    /// Stored coins a resume costs; the Inspector value is overwritten in DieFinish with half the
    /// score.
    /// </summary>
    public int coinsResumeNeed = 10;

    public GameObject potNoJump;
    public GameObject potNoAttack;

    public GameObject potNoJumpParticle;
    public GameObject potNoAttackParticle;

    public OTSound sound;

    /// <summary>
    /// Score bonus added to the time-based score and shown as "x n"; Update raises it by one when
    /// the score lands on a multiple of 1000.
    /// </summary>
    public int multiple = 1;

    public Texture[] texturesTutorial;
    /// <summary>
    /// Set in Start when no best score is saved and cleared after the third tutorial page; while
    /// set, Update does nothing but open pages.
    /// </summary>
    private bool isTutorial;
    /// <summary>
    /// Stops a second showTutorial coroutine from starting while a page is pending or open;
    /// ResumeTutorial clears it so the next page can start.
    /// </summary>
    private bool isTutorialShowing;
    public GameObject tutorialPanel;
    public OTSprite continueTutorial;
    public OTTextSprite tutorialDescription;
    public OTTextSprite tutorialDescription2;
    /// <summary>
    /// Indexes texturesTutorial and both text switches, so texturesTutorial needs at least three
    /// entries for pages 0 to 2.
    /// </summary>
    public int currentTutorialIndex;
    public OTSprite tutorialImage;

	void Start()
	{
        // Music starts looping here; soundFideOut lowers it on death, and resume or unpause
        // restarts the loop.
        sound = new OTSound("mainMusic");
        sound.Loop();

        mission = new Mission(PlayerPrefs.GetInt("levelMission", 0));
        // localScore1 holds the best score kept by setLocalScore, so zero means no run has been
        // scored yet and the tutorial is shown.
        if (PlayerPrefs.GetInt("localScore1", 0) == 0)
            isTutorial = true;

        // GameObject.Find looks objects up by name, so both requester objects must exist in the
        // scene or the GetComponent call fails.
        GameObject.Find("PlayHavenContentRequester").GetComponent<PlayHavenContentRequester>().PreFetch();
        GameObject.Find("PlayHavenContentRequesterMoreGame").GetComponent<PlayHavenContentRequester>().PreFetch();

        Application.targetFrameRate = 60;
        // Continue buys a resume, the resume and pause buttons both toggle PauseGame, and both
        // home buttons save and leave.
        contine.onInput = resumeGame;
        resumeButton.onInput = PauseGame;
        pauseButton.onInput = PauseGame;
        home.onInput = backHome;
        resumeHome.onInput = backHome;
        multipleLabel.text = "x " + multiple;
        continueTutorial.onInput = ResumeTutorial;
		// Starting both timers at the current time makes the first enemy wait cooldown seconds and
		// the first building cooldownBuilding seconds.
		timer = Time.time;
        timerBuilding = Time.time;
		timeleft = updateInterval;
	}

	void Update()
	{
        // Nothing runs until the static flag on SamuraiMovement is set, so score, spawns and FPS
        // are untouched before then.
        if (!SamuraiMovement.isReadyForStart) return;

        // While the tutorial runs Update returns early, so no FPS, spawn, score or mission work
        // happens; one page is opened at a time.
        if(isTutorial)
        {
            if (!isTutorialShowing)
            {
                StartCoroutine(showTutorial());
                isTutorialShowing = true;
            }
           
            return;
        }


        timeleft -= Time.deltaTime;
        // Uses unscaled time so the reading reflects the real frame rate even when timeScale is
        // raised or zero. Example: at 60 frames a second each frame adds about 60, so a 0.5 s
        // window of about 30 frames averages about 60. While paused deltaTime is zero, so timeleft
        // stops falling and the label keeps its last value.
        accum += 1 / Time.unscaledDeltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            fpss.text = format;
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }

		// Each spawn method resets its own timer, so a wave fires once per cooldown rather than on
		// every frame after it.
		if((Time.time - timer > cooldown))
		{
			spawnEnemy();
		}
		if((Time.time - timerBuilding > cooldownBuilding))
		{
			spawnBuilding();
		}
		// Eight points per second since the level loaded plus the bonus. Example: 12.5 s with
		// multiple 1 gives (int)100 + 1 = 101.
		scoreLabel.text = "" + (currentScore = (int)(Time.timeSinceLevelLoad * 8) + multiple);
        // Fades the night background out over the first 1000 points: score 101 gives alpha 0.899
        // and score 500 gives 0.5; from 1000 on the last alpha stays.
        if(currentScore < 1000)
        nightBackgroud.alpha = 1 - (float)currentScore / 1000;

        // isOneMissionComplted is tested first so a mission already reported is not reported again
        // here; the static mission type picks which check applies.
        if(!mission.isOneMissionComplted && Mission.typeofMission == Mission.TypeOfMission.meters && mission.isMetersCompleted(currentScore))
        {
            missionPanelDescritpion.text = mission.getMissionCompleted();
            reportMissionSucces();
        }
        // Fires only on a frame whose score is exactly a multiple of 1000. Raising multiple adds 1
        // to the next score, so the same moment cannot fire twice. Example: (int)(t*8) = 999 with
        // multiple 1 gives 1000, multiple becomes 2 and the next frame reads 1001.
        if(currentScore % 1000 == 0)
        {
            multiple++;
            multipleLabel.text = "x " + multiple;
        }
	}

    /// <summary>
    /// Spawns one enemy wave: it first updates the difficulty tier, then rolls an enemy kind, then
    /// with half chance adds either an extra ground enemy or a pot.
    /// </summary>
    void spawnEnemy()
    {
        calculateEnemyRespawnHierarchy();

        timer = Time.time;
        // Random.Range with ints excludes the maximum, so maxSpawnEnemy 3 gives 0, 1 or 2, the
        // plain, red or archer enemy.
        int random = Random.Range(0, maxSpawnEnemy);
        if (random == 0)
        {
            respawnEnemyOne();
        }
        else if (random == 1)
        {
            respawnEnemyRed();
        }
        else if (random == 2)
        {
            respawnEnemyArrowMan();
        }
        else if (random == 3)
        {
            respawnHorseMan();
        }
        else if (random == 4)
        {
            respawnTop();
        }
        else if (random == 5)
        {
            respawnFireman();
        }

        // Half of all waves get an extra: isJump 0 adds a plain enemy 600 units further along x,
        // and isJump 1 calls spawnPot, but only while neither pot effect is active on the samurai.
        int shouldSpawnPot = Random.Range(0, 2);
        if(shouldSpawnPot == 1)
        {
            int isJump = Random.Range(0, 2);
            if(isJump == 0)
            {
                GameObject neprijatelj = Instantiate(enemyProto, respawnPositionOne, Quaternion.identity) as GameObject;
                neprijatelj.GetComponent<OTAnimatingSprite>().position = respawnPositionOne2d;
                neprijatelj.GetComponent<EnemyMove>().animationDie = "EnemyDie2";
                neprijatelj.GetComponent<EnemyMove>().animatioStrike = "EnemyOneStrike2";
                neprijatelj.GetComponent<EnemyMove>().enabled = true;
                neprijatelj.GetComponent<EnemyMove>().isNeedAnimationsMove = false;
                neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficientDie = -157f;
                neprijatelj.GetComponent<OTSprite>().position = new Vector2(neprijatelj.GetComponent<OTSprite>().position.x + 600, respawnPositionOne2d.y);
            }
            else if(!samurai.isEnemyNoAttackActive && !samurai.isEnemyNoJumpActive)
            {
                if(isJump == 1)
                {
                    // spawnPot rolls its own choice between the two pots, so this isJump does not
                    // decide which one appears.
                    spawnPot();
                }
            }
        }
    }

    /// <summary>
    /// Spawns one building group, with up to two enemies standing on it.
    /// </summary>
    void spawnBuilding()
    {
        timerBuilding = Time.time;
        // The 0..99 roll picks the building: 0-20 basic, 21-40 barracks, 41-60 long, 61-73 duplex
        // with one extra piece, 74-86 B5 with one extra, 87-99 B4 with two extras. enemyHeight is
        // the extra lift for an enemy placed on top.
        int numForBuilding = Random.Range(0, 100);
        float enemyHeight = 0;

        Debug.Log("BBB: " + numForBuilding);
        numOfBuildings++;
        // Every fifth building is a gate and returns early, so no rooftop enemies come with it.
        if(numOfBuildings % 5 == 0  )
        {
            GameObject building1 = (GameObject)Instantiate(buildingGate);
            building1.SetActive(true);
            building1.GetComponent<Building>().enabled = true;
            enemyHeight = 80;
            return;
        }
        else if (numForBuilding <= 20)
        {
             
            GameObject building1 = (GameObject)Instantiate(buildingProto);
            building1.SetActive(true);
            building1.GetComponent<Building>().enabled = true;
            enemyHeight = 80;         
        }else if (numForBuilding > 20 && numForBuilding <= 40)
        {
            GameObject building1 = (GameObject)Instantiate(buildingProtoBaracka);
            building1.SetActive(true);
            building1.GetComponent<Building>().enabled = true;
            enemyHeight = 80;
        }
        else if (numForBuilding > 40 && numForBuilding <= 60)
        {
            GameObject building1 = (GameObject)Instantiate(buildingLong);
            building1.SetActive(true);
            building1.GetComponent<Building>().enabled = true;
            enemyHeight = 50;
        }
        else if (numForBuilding > 60 && numForBuilding <= 73)
        {
            GameObject building1 = (GameObject)Instantiate(buildingLongDuplex);
            building1.SetActive(true);
            building1.GetComponent<Building>().enabled = true;
            enemyHeight = 80;

            GameObject building2 = (GameObject)Instantiate(buildingLongDuplexAdds);
            building2.SetActive(true);
            building2.GetComponent<Building>().enabled = true;
        }
        else if (numForBuilding > 73 && numForBuilding <= 86)
        {
            GameObject building1 = (GameObject)Instantiate(buildingB5);
            building1.SetActive(true);
            building1.GetComponent<Building>().enabled = true;
            enemyHeight = 100;

            GameObject building2 = (GameObject)Instantiate(buildingB5Adds);
            building2.SetActive(true);
            building2.GetComponent<Building>().enabled = true;
        }
        else
        {
            GameObject building1 = (GameObject)Instantiate(buildingB4);
            building1.SetActive(true);
            building1.GetComponent<Building>().enabled = true;
            enemyHeight = 100;

            GameObject building2 = (GameObject)Instantiate(buildingB4Adds);
            building2.SetActive(true);
            building2.GetComponent<Building>().enabled = true;
            GameObject building3 = (GameObject)Instantiate(buildingB4Adds2);
            building3.SetActive(true);
            building3.GetComponent<Building>().enabled = true;
        }


        // Half the time an enemy is placed on the building: moved right by 500 (700 for the
        // duplex) and raised by its own sprite height plus enemyHeight. Example: roll 80 gives a
        // B5 and a lift of size.y + 100.
        int wouldCreateEnemy = Random.Range(0, 2);
        if (wouldCreateEnemy == 1)
        {
            GameObject neprijatelj = (GameObject)Instantiate(enemyProto, respawnPositionOne, Quaternion.identity);
            neprijatelj.GetComponent<OTAnimatingSprite>().position = respawnPositionOne2d;
            neprijatelj.GetComponent<EnemyMove>().animatioStrike = "EnemyOneStrike2";
            neprijatelj.GetComponent<EnemyMove>().animationDie = "EnemyDie2";
            neprijatelj.GetComponent<EnemyMove>().enabled = true;
            neprijatelj.GetComponent<EnemyMove>().isNeedAnimationsMove = false;
            neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficientDie = -157;
            neprijatelj.GetComponent<EnemyMove>().enemyOnBuilding = true;
            if (numForBuilding > 60 && numForBuilding <= 73)
            {
                neprijatelj.GetComponent<OTSprite>().position = new Vector2(neprijatelj.GetComponent<OTSprite>().position.x + 700, neprijatelj.GetComponent<OTSprite>().position.y + neprijatelj.GetComponent<OTSprite>().size.y + enemyHeight);
            }
            else
            {
                neprijatelj.GetComponent<OTSprite>().position = new Vector2(neprijatelj.GetComponent<OTSprite>().position.x + 500, neprijatelj.GetComponent<OTSprite>().position.y + neprijatelj.GetComponent<OTSprite>().size.y + enemyHeight);
            }
        }

        // Rolls above 40 (long, duplex, B5, B4) get a second 1 in 2 chance of an enemy 1300 to the
        // right; the upper bound is never reached since the roll stops at 99.
        if (numForBuilding > 40 && numForBuilding <= 101)
        {
             wouldCreateEnemy = Random.Range(0, 2);
            if (wouldCreateEnemy == 1)
            {
                GameObject neprijatelj = (GameObject)Instantiate(enemyProto, respawnPositionOne, Quaternion.identity);
                neprijatelj.GetComponent<OTAnimatingSprite>().position = respawnPositionOne2d;
                neprijatelj.GetComponent<EnemyMove>().animatioStrike = "EnemyOneStrike2";
                neprijatelj.GetComponent<EnemyMove>().animationDie = "EnemyDie2";
                neprijatelj.GetComponent<EnemyMove>().enabled = true;
                neprijatelj.GetComponent<EnemyMove>().isNeedAnimationsMove = false;
                neprijatelj.GetComponent<EnemyMove>().enemyOnBuilding = true;
                neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficientDie = -157;
                neprijatelj.GetComponent<OTSprite>().position = new Vector2(neprijatelj.GetComponent<OTSprite>().position.x + 1300, neprijatelj.GetComponent<OTSprite>().position.y + neprijatelj.GetComponent<OTSprite>().size.y + enemyHeight);
            }
        }

    }


    /// <summary>
    /// Called once per hit; the argument is not used. Each call adds 3 coins, bumps the hit counter
    /// with a short ping-pong size tween on its header, and checks hit and kill missions.
    /// </summary>
    public void upgradeScore(int n)
    {
        coins += 3;
        earnedCoins.text = "" + coins;

        hitsHeader.gameObject.SetActive(true);
        hits.text = "" + (++hitsInt);
        new OTTween(hitsHeader, .2f, OTEasing.Linear).Tween("size", new Vector2(2.3f, 2.3f)).pingPong = true;

        // Hit missions use hitsInt, which resetHits clears, while kill missions use coins / 3, the
        // total hits this run. Example: 12 hits with a reset after the 7th gives hitsInt 5 but
        // coins / 3 = 12.
        if (!mission.isOneMissionComplted && Mission.typeofMission == Mission.TypeOfMission.hits && mission.isKillsCompleted(hitsInt))
        {
            missionPanelDescritpion.text = mission.getMissionCompleted();
            reportMissionSucces();
        }
        if (!mission.isOneMissionComplted && Mission.typeofMission == Mission.TypeOfMission.kills && mission.isKillsCompleted(coins / 3))
        {
            missionPanelDescritpion.text = mission.getMissionCompleted();
            reportMissionSucces();
        }
    }

    /// <summary>
    /// Starts the death sequence: hides the GUI, fades the music and plays the death animation
    /// once; DieFinish runs when it ends and opens the game over panel.
    /// </summary>
    public void setGameOver()
    {
        for (int j = 0; j < activeGUI.Length; j++)
        {
            activeGUI[j].SetActive(false);
        }
        StartCoroutine(soundFideOut());
        samurai.GetComponent<OTAnimatingSprite>().animationFrameset = "AnimarionDie";
        samurai.GetComponent<OTAnimatingSprite>().speed = .8f;
        samurai.GetComponent<OTAnimatingSprite>().PlayOnce();
        samurai.GetComponent<OTAnimatingSprite>().onAnimationFinish = DieFinish;
    }

    /// <summary>
    /// Paid continue after death; nothing happens when stored coins are below coinsResumeNeed.
    /// Example: dying at score 840 sets the price to 420, and with 500 stored coins the player
    /// resumes with 80 left.
    /// </summary>
    public void resumeGame(OTObject obj)
    {

        if (PlayerPrefs.GetInt("coins", 0) - coinsResumeNeed >= 0)
        {
            sound.Loop();
            for (int j = 0; j < activeGUI.Length; j++)
            {
                activeGUI[j].SetActive(true);
            }
            // The loop above shows every button, so skill buttons with no stored charges are
            // hidden again afterwards.
            if (PlayerPrefs.GetInt("skill" + BoxSkill.TypeSkill.invisibility, 0) <= 0)
            {
                buttonInvisibility.SetActive(false);
            }
            if (PlayerPrefs.GetInt("skill" + BoxSkill.TypeSkill.dragon, 0) <= 0)
            {
                buttonDragon.SetActive(false);
            }
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) - coinsResumeNeed);
            gameOverPanel.gameObject.SetActive(false);
            // Undoes the zero timeScale from DieFinish; calculateEnemyRespawnHierarchy sets the
            // tier speed again at the next wave once the score is 150 or more.
            Time.timeScale = 1.1f;
            samurai.currentHealth = samurai.maxHealth;
            // Health is refilled and the bar resized before the run animation restarts; clearing
            // onAnimationFinish keeps DieFinish from running again off the looping run.
            samurai.progressBarHealth.size = new Vector2(samurai.calculateHealtProgressBar(samurai.currentHealth), samurai.progressBarHealth.size.y);
            samurai.currentJump = SamuraiMovement.Jump.run;
            samurai.GetComponent<OTAnimatingSprite>().animationFrameset = "AnimarionRun2";
            samurai.GetComponent<OTAnimatingSprite>().speed = 1.5f;
            samurai.GetComponent<OTAnimatingSprite>().PlayLoop();
            samurai.GetComponent<OTAnimatingSprite>().onAnimationFinish = null;

            AdvertisementHandler.HideAds();

        }

    }

    public void backHome(OTObject obj)
    {
        // Acts only on the frame a touch begins or the mouse is pressed, so one tap triggers one
        // exit.
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            // Time scale is restored because death and pause leave it at zero, and that value
            // would carry into the menu.
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + coins);
            Time.timeScale = 1.1f;
            setLocalScore();
            Application.LoadLevel("MainMenu");
        }
    }

    /// <summary>
    /// Merges this run into the eight saved scores, best first. Nine slots hold the stored values
    /// plus the current score; the nested loop swaps larger values forward so slot 0 ends highest,
    /// and only the first eight are written back, dropping the lowest. Example: stored 500, 400,
    /// 0... and a run of 450 saves 500, 450, 400.
    /// </summary>
    private void setLocalScore()
    {
        int[] score = new int[9];
        for(int i = 0; i < 8 ; i++)
        {
            score[i] = PlayerPrefs.GetInt("localScore" + (i+1) , 0);
        }
        score[score.Length - 1] = currentScore;
        for (int i = 0; i < 8; i++)
        {
            for (int y = i+1; y < 9; y++)
            {
                if (score[i] < score[y])
                {
                    int br = score[i];
                    score[i] = score[y];
                    score[y] = br;
                }
            }
        }
        for(int j = 1; j < 9; j++)
        {
            PlayerPrefs.SetInt("localScore" + j, score[j-1]);
        }
    }

    /// <summary>
    /// Clones a plain foot enemy and enables its EnemyMove with its strike and death animations and
    /// die offset.
    /// </summary>
    private void respawnEnemyOne()
    {
        GameObject neprijatelj = Instantiate(enemyProto, respawnPositionOne, Quaternion.identity) as GameObject;
        neprijatelj.GetComponent<OTAnimatingSprite>().position = respawnPositionOne2d;
        neprijatelj.GetComponent<EnemyMove>().enabled = true;
        neprijatelj.GetComponent<EnemyMove>().animatioStrike = "EnemyOneStrike2";
        neprijatelj.GetComponent<EnemyMove>().animationDie = "EnemyDie2";
        neprijatelj.GetComponent<EnemyMove>().isNeedAnimationsMove = false;
        neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficientDie = -157;
    }

    /// <summary>
    /// Red enemy: same setup with its own animations and a nonzero move coefficient.
    /// </summary>
    private void respawnEnemyRed()
    {
        GameObject neprijatelj = Instantiate(enemyRed, respawnPositionRed, Quaternion.identity) as GameObject;
        neprijatelj.GetComponent<OTAnimatingSprite>().position = respawnPositionRed2d;
        neprijatelj.GetComponent<EnemyMove>().enabled = true;
        neprijatelj.GetComponent<EnemyMove>().animatioStrike = "EnemyRedSrike";
        neprijatelj.GetComponent<EnemyMove>().animationDie = "EnemyRedDie";
        neprijatelj.GetComponent<EnemyMove>().isNeedAnimationsMove = false;
        neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficientDie = -70;
        neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficient = 180;
    }

    /// <summary>
    /// The arrow is a separate clone handed to the archer through ArrowMan.obj.
    /// </summary>
    private void respawnEnemyArrowMan()
    {
        GameObject neprijatelj = Instantiate(enemyArrowMan, respawnPositionArrowMan, Quaternion.identity) as GameObject;
        neprijatelj.GetComponent<EnemyMove>().enabled = true;
        GameObject arrow = Instantiate(enemyArrow, respawnPositionArrow, Quaternion.identity) as GameObject;
        arrow.GetComponent<ArrowFly>().enabled = true;
        neprijatelj.GetComponent<ArrowMan>().obj = arrow;
        neprijatelj.GetComponent<EnemyMove>().isNeedAnimationsMove = false;
        neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficientDie = -80;
        neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficient = 0;
    }

    private void respawnHorseMan()
    {
        GameObject neprijatelj = Instantiate(enemyProtoHorse, respawnPositionTwo, Quaternion.identity) as GameObject;
        neprijatelj.GetComponent<OTAnimatingSprite>().position = respawnPositionTwo2d;
        neprijatelj.GetComponent<EnemyMove>().enabled = true;
        neprijatelj.GetComponent<EnemyMove>().animatioStrike = "EnemyHorseStrike2";
        neprijatelj.GetComponent<EnemyMove>().animationDie = "EnemyHorseDeath2";
        neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficient = 0;
        neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficientDie = -50;
    }

    /// <summary>
    /// All three clones keep their prefabs' own positions; the base and projectile are linked to
    /// the gunner through its Topdzija fields.
    /// </summary>
    private void respawnTop()
    {
        GameObject neprijatelj = Instantiate(enemyProtoTop) as GameObject;
        neprijatelj.GetComponent<EnemyMove>().enabled = true;
        GameObject neprijateljTop = Instantiate(enemyTopBase) as GameObject;
        neprijateljTop.GetComponent<EnemyMove>().enabled = true;
        GameObject neprijateljTopBullet = Instantiate(enemyTopBullet) as GameObject;
        neprijateljTopBullet.GetComponent<EnemyMove>().enabled = true;
        neprijatelj.GetComponent<Topdzija>().topg = neprijateljTopBullet;
        neprijatelj.GetComponent<Topdzija>().baseTop = neprijateljTop;
        neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficient = 0;
        neprijatelj.GetComponent<EnemyMove>().moveAnimationsCoefficientDie = 0;
    }

    /// <summary>
    /// The fire clone gets the same value as both its world position and its OT sprite position.
    /// </summary>
    private void respawnFireman()
    {
        GameObject neprijatelj = Instantiate(enemyFireman, respawnPositionFireman, Quaternion.identity) as GameObject;
        neprijatelj.GetComponent<Fireman>().enabled = true;
        GameObject neprijateljFire = Instantiate(enemyFire, respawnPositionFireOT, Quaternion.identity) as GameObject;
        neprijateljFire.GetComponent<OTAnimatingSprite>().position = respawnPositionFireOT;
        neprijateljFire.GetComponent<Fire>().enabled = true;
    }

    /// <summary>
    /// Returns without spawning while either pot effect is active on the samurai.
    /// </summary>
    private void spawnPot()
    {
        int isJump = Random.Range(0, 2);
        if(samurai.isEnemyNoJumpActive || samurai.isEnemyNoAttackActive)
        {
            return;
        }
        // Each pot comes with a separate collider clone moved by EnemyMove; both clones copy their
        // prefab's OT sprite position.
        if (isJump == 0)
        {
            GameObject pot = Instantiate(potNoJump, potNoJump.transform.position, Quaternion.identity) as GameObject;
            pot.SetActive(true);
            pot.GetComponent<Pot>().enabled = true;
            pot.GetComponent<OTSprite>().position = new Vector2(potNoJump.GetComponent<OTSprite>().position.x, potNoJump.GetComponent<OTSprite>().position.y);


            GameObject colider = Instantiate(potNoJumpParticle, potNoJumpParticle.transform.position, Quaternion.identity) as GameObject;
            colider.SetActive(true);
            colider.GetComponent<EnemyMove>().enabled = true;
            colider.GetComponent<OTSprite>().position = new Vector2(potNoJumpParticle.GetComponent<OTSprite>().position.x, potNoJumpParticle.GetComponent<OTSprite>().position.y);

        }
        else if (isJump == 1)
        {
            GameObject pot = Instantiate(potNoAttack, potNoAttack.transform.position, Quaternion.identity) as GameObject;
            pot.SetActive(true);
            pot.GetComponent<OTSprite>().position = new Vector2(potNoAttack.GetComponent<OTSprite>().position.x, potNoAttack.GetComponent<OTSprite>().position.y);

            pot.GetComponent<Pot>().enabled = true;

            GameObject colider = Instantiate(potNoAttackParticle, potNoAttackParticle.transform.position, Quaternion.identity) as GameObject;
            colider.SetActive(true);
            colider.GetComponent<EnemyMove>().enabled = true;
            colider.GetComponent<OTSprite>().position = new Vector2(potNoAttackParticle.GetComponent<OTSprite>().position.x, potNoAttackParticle.GetComponent<OTSprite>().position.y);

        }
    }

    #region Mission Handling

    /// <summary>
    /// Slides the mission panel into view over 1 s; tweenFinish1 and tweenFinish2 then hold it and
    /// move it away.
    /// </summary>
    public void reportMissionSucces()
    {
        new OTTween(missionPanel, 1f, OTEasing.Linear).Tween("position", new Vector2(189, 285)).onTweenFinish = tweenFinish1;        
    }

    public void tweenFinish1(OTTween tween)
    {
        // Tweens to the position already reached, so the panel stays in view for these 3 seconds
        // before tweenFinish2 moves it out to y 641.
        new OTTween(missionPanel, 3f, OTEasing.ExpoInOut).Tween("position", new Vector2(189, 285)).onTweenFinish = tweenFinish2;
    }

    public void tweenFinish2(OTTween tween)
    {
        new OTTween(missionPanel, 1f, OTEasing.Linear).Tween("position", new Vector2(189, 641));
    }

    #endregion

    /// <summary>
    /// Maps score to enemy variety and game speed in 150-point tiers. Example: score 500 gives 5
    /// kinds at timeScale 1.16. Below 150 timeScale is left unchanged, and from 900 up
    /// maxSpawnEnemy is not assigned here, so it keeps its last value.
    /// </summary>
    private void calculateEnemyRespawnHierarchy()
    {
        if (currentScore < 150)
        {
            maxSpawnEnemy = 2;            
        }
        else if(currentScore < 300)
        {
            maxSpawnEnemy = 3;
            Time.timeScale = 1.12f;            
        }
        else if (currentScore < 450)
        {
            maxSpawnEnemy = 4;
            Time.timeScale = 1.14f;
        }
        else if (currentScore < 600)
        {
            maxSpawnEnemy = 5;
            Time.timeScale = 1.16f;            
        }
        else if (currentScore < 750)
        {
            maxSpawnEnemy = 6;
            Time.timeScale = 1.18f;
        }
        else if (currentScore < 900)
        {
            maxSpawnEnemy = 6;
            Time.timeScale = 1.2f;
        }
        else if (currentScore < 1150)
        {
            Time.timeScale = 1.22f;
        }
        else if (currentScore < 1300)
        {
            Time.timeScale = 1.24f;
        }
        else if (currentScore < 1450)
        {
            Time.timeScale = 1.26f;
        }
        else if (currentScore < 1600)
        {
            Time.timeScale = 1.28f;
        }
        else if (currentScore < 1750)
        {
            Time.timeScale = 1.3f;
        }
        else if (currentScore < 1900)
        {
            Time.timeScale = 1.32f;
        }

        // Players with a high best score get more variety early. Example: best 2000 and score 100
        // gives 3 instead of 2, but at score 500 the tier's 5 is lowered to 3; with best 3000 the
        // second rule then sets 4.
        int MaxScore = PlayerPrefs.GetInt("localScore1", 0);
        if(MaxScore > 1500 && currentScore < 1000)
        {
            maxSpawnEnemy = 3;           
        }
        if(MaxScore > 2500 && currentScore < 1500)
        {
            maxSpawnEnemy = 4;           
        }
    }

    /// <summary>
    /// Runs when the death animation ends. The resume price is half the score, so 840 gives 420;
    /// time freezes, the panel is filled, ads are shown, and the hit count coins / 3 is added to
    /// the daily and lifetime kill totals.
    /// </summary>
    private void DieFinish(OTObject obj)
    {
        coinsResumeNeed = currentScore / 2;
        Time.timeScale = 0;
        gameOverPanel.gameObject.SetActive(true);
        resumeNeed.text = "" + coinsResumeNeed;
        scoreGO.text = "" + scoreLabel.text;
        coinsInLevel.text = "" + coins;
        AdvertisementHandler.ShowAds();
        PlayerPrefs.SetInt("todayHunt", PlayerPrefs.GetInt("todayHunt", 0) + coins/3);
        PlayerPrefs.SetInt("killedEnemies", PlayerPrefs.GetInt("killedEnemies", 0) + coins / 3);

        Debug.Log("USUB: " + FB.UserId + ", MOJ SKOR: " + FacebookManager.myScore + ", TRENUTNI: " + currentScore);
        // Posts the score only when logged in and it beats the cached score; ScoreCallback ignores
        // the response.
        if (FB.IsLoggedIn && FacebookManager.myScore < currentScore)
        {

            Debug.Log("Upisuje se skor u bazu");

            float myScoree = currentScore;


            var query = new Dictionary<string, string>
            {
                { "score", myScoree.ToString() },
            };


            FB.API("/me/scores", Facebook.HttpMethod.POST, ScoreCallback, query);
        }

        Debug.Log("todayHunt: " + PlayerPrefs.GetInt("todayHunt", 0) + "todayHuntNeeded: " + PlayerPrefs.GetInt("todayHuntNeeded", 100));
        // When the flag is 0 and the day's kills reach the target (100 if unset), the target rises
        // by 50, the flag is set to 1 and 100 coins are added, so later deaths do not pay again
        // while the flag stays 1. Example: target 100 and 104 kills give target 150 and 100 coins.
        if (PlayerPrefs.GetInt("todayHuntNeededFinished", 0) == 0 && PlayerPrefs.GetInt("todayHuntNeeded", 100) <= PlayerPrefs.GetInt("todayHunt", 0))
        {
            PlayerPrefs.SetInt("todayHuntNeeded", PlayerPrefs.GetInt("todayHuntNeeded", 100) + 50);
            PlayerPrefs.SetInt("todayHuntNeededFinished", 1);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + 100);
        }
    }

    private void ScoreCallback(FBResult result)
    {
    }

    /// <summary>
    /// Toggles pause on a fresh tap. Pausing hides all but the last activeGUI entry, freezes time
    /// and shows ads; unpausing restarts the music, restores those entries, hides empty skill
    /// buttons, sets timeScale to 1.1 and hides ads.
    /// </summary>
    private void PauseGame(OTObject obj)
    {
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            if(!pause)
            {
                Debug.Log("PAUSE!");
                for (int j = 0; j < activeGUI.Length - 1; j++)
                {
                    activeGUI[j].SetActive(false);
                }
                Time.timeScale = 0;
                pausePanel.gameObject.SetActive(true);
                coinsInLevelPause.text = "" + coins;

                AdvertisementHandler.ShowAds();
                
            }
            else
            {
                sound.Loop();
                for (int j = 0; j < activeGUI.Length - 1; j++)
                {
                    activeGUI[j].SetActive(true);
                }
                if (PlayerPrefs.GetInt("skill" + BoxSkill.TypeSkill.invisibility, 0) <= 0)
                {
                    buttonInvisibility.SetActive(false);
                }
                if (PlayerPrefs.GetInt("skill" + BoxSkill.TypeSkill.dragon, 0) <= 0)
                {
                    buttonDragon.SetActive(false);
                }
                pausePanel.gameObject.SetActive(false);
                Time.timeScale = 1.1f;

                AdvertisementHandler.HideAds();
            }
           
            // Flipped only when a tap was seen, so the flag matches the panel on screen.
            pause = !pause;
        }
    }

    /// <summary>
    /// Only the hit counter is cleared; coins stay, so kill missions are unaffected.
    /// </summary>
    public void resetHits()
    {
        hitsInt = 0;
        hits.text = "" + hitsInt;
        hitsHeader.gameObject.SetActive(false);
    }

    public int getCoins()
    {
        return coins;
    }

    /// <summary>
    /// Lowers the music volume by 0.2 after each 0.05 s of scaled time, over ten steps.
    /// </summary>
    private IEnumerator soundFideOut()
    {
        float volume = 1.0f;
        for (int i = 0; i < 10; i++)
        {
            Debug.Log("Smanjio : " + i);
            yield return new WaitForSeconds(.05f);
            volume = volume - .2f;
            sound.Volume(volume);
        }
    }

    /// <summary>
    /// Waits 3 s of scaled time, then hides the GUI and pause button, fills the panel for the
    /// current page and freezes time until ResumeTutorial.
    /// </summary>
    IEnumerator showTutorial()
    {
        yield return new WaitForSeconds(3f);
        for (int j = 0; j < activeGUI.Length; j++)
        {
            activeGUI[j].SetActive(false);
        }
        pauseButton.gameObject.SetActive(false);
        tutorialPanel.SetActive(true);
        tutorialDescription.text = getTutorialDescritpions();
        tutorialDescription2.text = getTutorialDescritpions2();
        tutorialImage.image = texturesTutorial[currentTutorialIndex];
        Time.timeScale = 0;
    }

    /// <summary>
    /// Closes the page on a fresh tap, restores the GUI at timeScale 1 and advances; after page
    /// index 2 isTutorial clears and normal play starts on the next Update.
    /// </summary>
    void ResumeTutorial(OTObject obj)
    {
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            for (int j = 0; j < activeGUI.Length; j++)
            {
                activeGUI[j].SetActive(true);
            }
            pauseButton.gameObject.SetActive(true);
            tutorialPanel.SetActive(false);
            Time.timeScale = 1;
            isTutorialShowing = false;
            currentTutorialIndex++;
            if(currentTutorialIndex >= 3)
            {
                isTutorial = false;
            }
        }
    }

    /// <summary>
    /// First text line for the current page, chosen by currentTutorialIndex.
    /// </summary>
    string getTutorialDescritpions()
    {
        string returnText = "";
        switch (currentTutorialIndex)
        {
            case 0:
                returnText += ("Tap\nanywhere");
                break;
            case 1:
                returnText += ("double\nclick");
                break;
            case 2:
                returnText += ("");
                break;
        }
        return returnText;
    }

    /// <summary>
    /// Second text line, chosen by the same index.
    /// </summary>
    string getTutorialDescritpions2()
    {
        string returnText = "";
        switch (currentTutorialIndex)
        {
            case 0:
                returnText += ("Jump");
                break;
            case 1:
                returnText += ("Jump to buildings");
                break;
            case 2:
                returnText += ("Kill Enemies");
                break;
        }
        return returnText;
    }
}
