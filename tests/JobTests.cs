/*
 * Drives the game end to end through scripted commands (wait, tap, key, show) given to Run or
 * RunOn, then checks the returned text transcript of scene changes, taps, logs and object states,
 * and reads saved preferences back with Pref. JobTests holds one scenario per feature, from the
 * splash screen through the menu, shop and play, and most of them reach play through the ToGame
 * prefix. GameRuleTests pins down price caps, skill effects and enemy gating the same way. Shared
 * fragments (Strike, Survive) and a lazily run death scenario keep long runs reusable. RunOn over
 * a prefs file from NewPrefs lets a test run twice over the same saved state.
 */
using System;
using System.Linq;
using Xunit;
using static Game;

// One test for each job of the game, run from the start with typed commands.
public class JobTests
{
    /// <summary>
    /// One strike tap plus 0.6 s of play, so repeating it N times both attacks and advances the
    /// game by N × 0.6 s, e.g. 17 copies take 10.2 s.
    /// </summary>
    const string Strike = "tap SamuraiStrikeJoyistick\nwait 0.6\n";

    [Fact]
    public void Job01SplashLoadsTheMenuAfterSixSeconds()
    {
        // Each scene line is printed before the waited line whose time produced it, so the menu
        // appears within the last 0.1 s, between 5.9 s and 6 s.
        Assert.Equal("scene: LoadingScreen\nwaited 5.9 s\nscene: MainMenu\nwaited 0.1 s\n", Run("wait 5.9\nwait 0.1\n"));
    }

    [Fact]
    public void Job02MenuShowsMissionRecordsCountdownAndFirstRunLogin()
    {
        // The second argument seeds preferences, and a bare show lists the menu's objects once the
        // splash is over.
        string output = Run("wait 7.2\nshow\nshow facebookLoginPopUp\n", "games=4\nlocalScore1=321\nkilledEnemies=17\nlevelMission=2\ncoins=75\n");
        Assert.Equal("75", Last(output, "coins"));
        // levelMission=2 is shown as MISSION: 3, with the hits description and a reward of 70; the
        // doubled backslash matches a literal backslash-n in the transcript.
        Assert.Equal("Make over 5 hits\\nin a row", Last(output, "missionDescriptions"));
        Assert.Equal("70", Last(output, "missionRewardDesc"));
        Assert.Equal("MISSION: 3", Last(output, "missionNumber"));
        // The four record slots mirror games, localScore1, killedEnemies and levelMission, in that
        // order.
        Assert.Equal(new[] { "4", "321", "17", "2" }, new[] { 1, 2, 3, 4 }.Select(i => Last(output, "listOfRecords" + i)));
        string countdown = Last(output, "dialyHunt");
        Assert.StartsWith("Dialy hunter", countdown);
        // The countdown ends in hours, minutes and seconds joined by '*', with the letter o
        // standing for zero, so the text after "of" is normalised before parsing.
        int[] hms = countdown.Substring(countdown.IndexOf("of") + 2).Trim().Replace('o', '0').Split('*').Select(int.Parse).ToArray();
        // The countdown in seconds must lie from 15 s under to 5 s over the time left until the
        // next UTC midnight, measured after the run.
        double toMidnight = (DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
        Assert.InRange(hms[0] * 3600 + hms[1] * 60 + hms[2] - toMidnight, -15, 5);
        // These prefs have no firstPlay key, and the login popup is up.
        Assert.StartsWith("active True", Last(output, "facebookLoginPopUp"));
    }

    [Fact]
    public void Job03DailyRewardOncePerDay()
    {
        // lastReward holds a past date, so the first menu of this run grants the daily reward.
        string prefs = NewPrefs("firstPlay=1\ncoins=5\nlastReward=01/01/2020 00:00:00\n");
        string first = RunOn(prefs, "wait 6.2\nshow\nshow rewardPopUp\ntap buttonForRewardPopUp\nshow rewardPopUp\n");
        // Each state line is cut at its first comma, which keeps only the active flag: the popup
        // is up before the tap and gone after it.
        Assert.Equal(new[] { "active True", "active False" }, All(first, "rewardPopUp").Select(s => s.Substring(0, s.IndexOf(','))));
        // The 5 starting coins plus the reward give 105, both on screen and in the saved prefs.
        Assert.Equal("105", Last(first, "coins"));
        Assert.Equal("105", Pref(prefs, "coins"));
        // A second run on the same prefs file finds the reward already taken, with no popup and
        // coins unchanged.
        string second = RunOn(prefs, "wait 6.2\nshow rewardPopUp\n");
        Assert.StartsWith("active False", Last(second, "rewardPopUp"));
        Assert.Equal("105", Pref(prefs, "coins"));
    }

    [Fact]
    public void Job04PanelsSlideAndLeaderboardListsLocalScores()
    {
        // Each button is followed by 1 s for its panel to slide, and opening the mission panel
        // sends the leaderboard panel away.
        string output = Run("wait 6.2\nshow\ntap leaderBoradButton\nwait 1\nshow leaderBoradPanel\ntap missionButton\nwait 1\nshow missionPanel\n"
            + "show leaderBoradPanel\ntap skillsButton\nwait 1\nshow skillsPanel\ntap skillsExit\nwait 1\nshow skillsPanel\n", "firstPlay=1\n" + Today + "\nlocalScore1=300\nlocalScore2=120\n");
        // Only two local scores are saved, so the board has two "Local" rows, with the higher
        // score first.
        Assert.Equal("1.. Local\\n2.. Local\\n", Last(output, "leaderBoradNames"));
        Assert.Equal("300\\n120\\n", Last(output, "leaderBoradScores"));
        // The first number of each "Panel: " line is 198.74707 for a panel in view and 1500 for
        // one away, in this order: leaderboard open, mission open, leaderboard gone, skills open,
        // skills closed.
        Assert.Equal(new float[] { 198.74707f, 198.74707f, 1500, 198.74707f, 1500 }, output.Split('\n').Where(l => l.Contains("Panel: ")).Select(l => Numbers(l)[0]));
    }

    [Fact]
    public void Job05MissionResetClearsMissionCoinsScoresAndSkills()
    {
        // A mission level, coins, a score and a skill level are all saved, so the reset has
        // something to clear of each kind.
        string prefs = NewPrefs("firstPlay=1\n" + Today + "\nlevelMission=3\ncoins=500\nlocalScore1=300\nskilljump=2\n");
        string output = RunOn(prefs, "wait 6.2\ntap missionButton\ntap missionReset\nshow\n");
        Assert.Equal("MISSION: 1", Last(output, "missionNumber"));
        Assert.Equal("0", Last(output, "coins"));
        Assert.Equal("", Last(output, "leaderBoradScores"));
        // Records 2 and 4 are the best score and the mission level, and both read 0.
        Assert.Equal(new[] { "0", "0" }, new[] { "listOfRecords2", "listOfRecords4" }.Select(n => Last(output, n)));
        // Pref returns null for a missing key (see the cancelled login below), so "0" here means
        // the values were written as zero.
        Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { "levelMission", "coins", "localScore1", "skilljump" }.Select(k => Pref(prefs, k)));
    }

    [Fact]
    public void Job06AdsOnTheSecondFifthAndEighthMenuAndAroundPlay()
    {
        // One round goes from menu to shop, into the game, through a pause and resume, then a
        // pause and home. Seven rounds plus the first menu make eight menu shows.
        string round = "tap playButton\ntap goButton\nwait 5.2\ntap pauseButton\ntap resumeButton\ntap pauseButton\ntap resumeHome\nwait 0.1\n";
        string output = Run("wait 6.1\n" + Repeat(round, 7), Known);
        // Eight menus give three ad requests, on the 2nd, 5th and 8th shows, and the third one is
        // the more-games request.
        Assert.Equal(new[] { "PlayHavenContentRequester", "PlayHavenContentRequester", "PlayHavenContentRequesterMoreGame" }, All(output, "log: playhaven request"));
        // Banner ads come up with the pre-game shop and with the pause panel, and go down as the
        // loading scene starts and on resume.
        Assert.Contains("log: ads shown\ntapped playButton", output);
        Assert.Contains("log: ads hidden\nscene: LoadlLevel\ntapped goButton", output);
        Assert.Contains("log: ads shown\ntapped pauseButton", output);
        Assert.Contains("log: ads hidden\ntapped resumeButton", output);
    }

    [Fact]
    public void Job07PreGameShopSellsAtRisingPricesAndCountsTheGame()
    {
        // 600 coins and three shield taps.
        string prefs = NewPrefs(Known + "coins=600\n");
        string output = RunOn(prefs, "wait 6.1\ntap playButton\ntap shield\ntap shield\ntap shield\nshow\nshow shieldCoin2\nshow shieldCoin3\ntap goButton\n");
        // After the taps the displayed price is 300 and 150 coins remain.
        Assert.Equal("300", Last(output, "_shieldPrice"));
        Assert.Equal("150", Last(output, "coin"));
        Assert.StartsWith("active True", Last(output, "shieldCoin2"));
        Assert.StartsWith("active False", Last(output, "shieldCoin3"));
        // Saved after the run: one game counted, shield level 2 and 150 coins.
        Assert.Equal(new[] { "1", "2", "150" }, new[] { "games", "skillinvisibility", "coins" }.Select(k => Pref(prefs, k)));
        // The transcript ends with the loading scene starting on the goButton tap.
        Assert.EndsWith("scene: LoadlLevel\ntapped goButton\n", output);
    }

    [Fact]
    public void Job08SkillsPanelCyclesBoxesAndUpgradesForItsPrice()
    {
        // 150 coins allow one jump upgrade. The second tap buys nothing, so 50 coins and level 1
        // remain.
        string prefs = NewPrefs(Known + "coins=150\n");
        string output = RunOn(prefs, "wait 6.1\ntap skillsButton\nshow speedBox\ntap skillNextButton\nshow speedBox\nshow jumpBox\n"
            + "tap jumpUpgrade\ntap jumpUpgrade\nshow\nshow jumpLevel1\ntap storeMenu\nshow dragonBox\ntap skillNextButton\ntap skillNextButton\nshow dragonBox\n");
        // For the two speedBox entries the selector takes the i-th reading (before and after
        // skillNextButton), and for the others it takes the first.
        Assert.Equal(new[] { "active True", "active False", "active True", "active True", "active True" },
            new[] { "speedBox", "speedBox", "jumpBox", "jumpLevel1", "dragonBox" }.Select((n, i) => All(output, n)[n == "speedBox" ? i : 0].Split(',')[0]));
        Assert.Equal("50", Last(output, "coins"));
        Assert.Equal("1", Pref(prefs, "skilljump"));
        // After storeMenu opens the dragon box, two more skillNextButton taps bring it back into
        // view.
        Assert.StartsWith("active True", Last(output, "dragonBox"));
    }

    [Fact]
    public void Job09LoadingShowsATipThenLoadsTheGame()
    {
        // The game scene must not start within 0.1 + 4.85 = 4.95 s of goButton, but must start by
        // 5.05 s.
        string output = Run("wait 6.1\ntap playButton\ntap goButton\nwait 0.1\nshow\nwait 4.85\nwait 0.1\n", Known);
        // Only the opening words of each loading tip are checked.
        string[] tips = { "You can buy dragon", "Use the double", "Each killed enemy", "Improve your samurai", "Solving the mission",
            "Try the shield", "Avoid toxins", "Connect to Facebook", "Enemies who are" };
        Assert.Contains(tips, t => Last(output, "text").StartsWith(t));
        Assert.DoesNotContain("scene: Samuraj Projekat", output.Substring(0, output.IndexOf("waited 4.85")));
        Assert.Contains("scene: Samuraj Projekat", output);
    }

    [Fact]
    public void Job10SamuraiRunsInAndScoreGrows()
    {
        string output = Run(ToGame + "wait 0.5\nshow SamuraiHero\nwait 1.5\nshow SamuraiHero\nshow\nshow nightBackgroud\n", Known);
        // 0.5 s in, the samurai's first coordinate is still between -700 and -320, and Box reads
        // -312.44 for it at the end.
        Assert.InRange(Numbers(All(output, "SamuraiHero")[0])[0], -700, -320);
        Assert.Equal(-312.44f, Box(output, "SamuraiHero")[0]);
        // About two seconds of running score between 16 and 18.
        Assert.InRange(int.Parse(Last(output, "scoreLabel")), 16, 18);
        Assert.Equal("60.00 FPS", Last(output, "fpss"));
        Assert.Contains("alpha 0.98", Last(output, "nightBackgroud"));
    }

    [Fact]
    public void Job11FirstGameTutorialPausesThreeTimes()
    {
        // Each loop waits 4.1 s for a tutorial pause, reads the score twice 1 s apart, then
        // continues. Equal readings show that play is frozen while the panel is up.
        string output = Run(ToGame + Repeat("wait 4.1\nshow\nshow scoreLabel\nwait 1\nshow scoreLabel\ntap continueTutorial\n", 3) + "wait 4\nshow tutorialPanel\n", "firstPlay=1\n" + Today);
        // The third step has an empty first description.
        Assert.Equal(new[] { "Tap\\nanywhere", "double\\nclick", "" }, All(output, "tutorialDescription"));
        Assert.Equal(new[] { "Jump", "Jump to buildings", "Kill Enemies" }, All(output, "tutorialDescription2"));
        string[] scores = All(output, "scoreLabel");
        Assert.Equal(scores[0], scores[1]);
        // 4 s after the third continue, the panel is still hidden.
        Assert.StartsWith("active False", Last(output, "tutorialPanel"));
    }

    [Fact]
    public void Job12JumpAndHigherDoubleJump()
    {
        string output = Run(ToGame + "wait 1.5\ntap jumpInput\nwait 0.4\nshow SamuraiHero\nwait 1\nshow SamuraiHero\n"
            + "key UpArrow\nwait 0.3\nshow SamuraiHero\nwait 1\ntap jumpInput\nwait 0.2\ntap jumpInputTwo\nwait 0.45\nshow SamuraiHero\n", Known);
        // The readings are: 0.4 s into a jump, above -100; after landing, exactly -163.4; 0.3 s
        // after an UpArrow key press, above -100 again; and 0.45 s into a double jump
        // (jumpInputTwo 0.2 s after jumpInput), above 100.
        float[] y = All(output, "SamuraiHero").Select(s => Numbers(s)[1]).ToArray();
        Assert.True(y[0] > -100 && y[1] == -163.4f && y[2] > -100, string.Join(" ", y));
        Assert.True(y[3] > 100, "double jump reached " + y[3]);
    }

    [Fact]
    public void Job13StrikeKillsForCoinsAndHitsWithACooldown()
    {
        // Twelve strikes with a show after each, then two taps in the same instant, bracketed by
        // "wait 0" markers, then 1 s.
        string output = Run(ToGame + Repeat(Strike + "show\n", 12) + "wait 0\ntap SamuraiStrikeJoyistick\ntap SamuraiStrikeJoyistick\nwait 1\nwait 0\n", Known);
        int coins = int.Parse(Last(output, "earnedCoins"));
        // The coins earned in a run are checked to be a positive multiple of 3.
        Assert.True(coins > 0 && coins % 3 == 0, "coins " + coins);
        Assert.Contains("1,0", string.Join(",", All(output, "hits")));
        // The text between the first and second "waited 0 s" must hold exactly one odnos line, so
        // only one of the two same-instant taps produces one.
        Assert.Single(output.Split("waited 0 s")[1].Split('\n'), l => l.Contains("odnos"));
    }

    // Strikes and, after a death, a paid resume, so that a run goes on.
    const string Survive = "tap SamuraiStrikeJoyistick\nwait 0.6\ntap SamuraiStrikeJoyistick\nwait 0.4\ntap contine\n";
    /// <summary>
    /// Clone names of the enemy kinds and their projectiles, in the index order that the
    /// first-appearance checks below use.
    /// </summary>
    static readonly string[] Kinds = { "enemyProto", "enemyRed", "enemyArrowMan", "enemyArrow", "enemyProtoHorse", "enemyProtoTop", "bullet", "enemyFireman", "enemyFire" };

    [Fact]
    public void Job14EachEnemyKindSpawnsAsTheScoreGrowsAndCutsHealth()
    {
        // After each Survive step, every kind's clone, the health bar and the whole scene are
        // shown.
        string shows = string.Concat(Kinds.Select(k => "show " + k + "(Clone)\n")) + "show progressBarHealth\nshow\n";
        // Each Survive step is 0.6 + 0.4 = 1 s of play, so 90 steps run 90 s, with any death
        // resumed for coins out of 100000.
        string output = Run(ToGame + Repeat(Survive + shows, 90), Known + "coins=100000\n");
        string[] lines = output.Split('\n');
        // The index of the first line where each kind is active, or -1 if it never appears.
        int[] first = Kinds.Select(k => Array.FindIndex(lines, l => l.StartsWith(k + "(Clone): active True"))).ToArray();
        Assert.DoesNotContain(-1, first);
        // Red, arrow man, horse, top and fireman must first appear in that order. The other kinds
        // only have to appear at some point.
        Assert.True(first[1] < first[2] && first[2] < first[4] && first[4] < first[5] && first[5] < first[7], string.Join(" ", first));
        // The third number of some health-bar reading drops below the full 200.
        Assert.Contains(All(output, "progressBarHealth"), h => Numbers(h)[2] < 200);
        Assert.True(int.Parse(Last(output, "scoreLabel")) > 600);
    }

    [Fact]
    public void Job15ALandedBuildingCarriesTheSamuraiAndAGateComesFifth()
    {
        // 17 strikes (10.2 s) and 3 s more, then a jump. 0.5 s in, the height lies between -150
        // and -100 and is unchanged 0.3 s later while the samurai rides the building. 1.5 s after
        // that it is back at -163.4.
        string output = Run(ToGame + Repeat(Strike, 17) + "wait 3\ntap jumpInput\nwait 0.5\nshow SamuraiHero\nwait 0.3\nshow SamuraiHero\nwait 1.5\nshow SamuraiHero\n"
            + Repeat(Survive + "show buildingGate(Clone)\n", 40), Known + "coins=100000\n");
        float[] y = All(output, "SamuraiHero").Select(s => Numbers(s)[1]).ToArray();
        Assert.True(y[0] > -150 && y[0] < -100 && y[1] == y[0] && y[2] == -163.4f, string.Join(" ", y));
        Assert.Contains("log: Dole", output);
        // Within 40 Survive steps a building gate clone is active at least once.
        Assert.Contains(All(output, "buildingGate(Clone)"), g => g.StartsWith("active True"));
    }

    [Fact]
    public void Job16PotTakesTheJumpForNineSecondsLessTheSkill()
    {
        // Two noJump pots are bought, then 24 strikes (14.4 s) run until a pot has taken effect.
        string output = Run("wait 6.1\ntap playButton\ntap noJump\ntap noJump\ntap goButton\nwait 5.1\n" + Repeat(Strike + "show\n", 24)
            + "tap jumpInput\nkey UpArrow\nwait 0.3\nshow SamuraiHero\nwait 7\nshow potEffect\n", Known + "coins=1000\n");
        // The first effect text reads 7, that is nine seconds less the two bought levels.
        Assert.Equal("No jump for 7", All(output, "potEffect")[0]);
        // The jump tap and the UpArrow key both leave Box's second value at -183.4.
        Assert.Equal(-183.4f, Box(output, "SamuraiHero")[1]);
        // 7 s later the effect has worn off.
        Assert.StartsWith("active False", Last(output, "potEffect"));
    }

    [Fact]
    public void Job17ShieldBlocksDamageAndPotsThenBlinksAndRecharges()
    {
        // One shield is bought and raised 1.5 s into play, then sampled every 0.1 s, 75 times.
        string output = Run("wait 6.1\ntap playButton\ntap shield\ntap goButton\nwait 5.1\nwait 1.5\ntap buttonShield\n"
            + Repeat("wait 0.1\nshow shieldSamurai\nshow progressBarHealth\nshow\n", 75) + "wait 0.5\ntap buttonShield\nshow shieldSamurai\n", Known + "coins=1000\n");
        string[] shield = All(output, "shieldSamurai");
        // For the first 40 samples (4 s) the shield is fully opaque. It blinks at alpha 0.2 later,
        // is off by sample 74, and is back on after a tap 0.5 s later.
        Assert.All(shield.Take(40), s => Assert.Matches("^active True.*alpha 1,", s));
        Assert.Contains(shield, s => s.Contains("alpha 0.2"));
        Assert.StartsWith("active False", shield[73]);
        Assert.StartsWith("active True", shield.Last());
        // Health stays at 200 over the first 70 samples, and no "No jump" pot effect ever starts.
        Assert.All(All(output, "progressBarHealth").Take(70), h => Assert.Equal(200, Numbers(h)[2]));
        Assert.DoesNotContain(All(output, "potEffect"), e => e.StartsWith("No"));
    }

    [Fact]
    public void Job18DragonBobsAndBurnsTheEnemiesItTouches()
    {
        // The dragon is raised 1.5 s into play and sampled 12 times, 0.5 s apart.
        string output = Run("wait 6.1\ntap playButton\ntap dragon\ntap goButton\nwait 5.1\nwait 1.5\ntap buttonZmaj\n"
            + Repeat("wait 0.5\nshow zmajSamurai\nshow zmajFireStrike(Clone)\nshow\nshow progressBarHealth\n", 12), Known + "coins=1000\n");
        // More than five distinct heights show that the dragon moves up and down.
        Assert.True(All(output, "zmajSamurai").Select(s => Numbers(s)[1]).Distinct().Count() > 5);
        Assert.Contains(All(output, "zmajFireStrike(Clone)"), s => s.StartsWith("active True"));
        // The enemies the dragon burns earn no coins, and health stays at 200.
        Assert.Equal("0", Last(output, "earnedCoins"));
        Assert.Equal(200, Box(output, "progressBarHealth")[2]);
    }

    [Fact]
    public void Job19MetersMissionPaysAndMovesOn()
    {
        string prefs = NewPrefs(Known + "levelMission=1\ncoins=1510\n");
        // Each of the 60 rounds taps the shield button and strikes once, 36 s in all, to pass 300
        // meters.
        string output = RunOn(prefs, "wait 6.1\ntap playButton\n" + Repeat("tap shield\n", 5) + "tap goButton\nwait 5.1\n"
            + Repeat("tap buttonShield\n" + Strike, 60) + "show\nwait 1\nshow missionPanel\n");
        // The saved coins are the 1510 less what the five shield taps bought, plus the mission
        // reward.
        Assert.True(int.Parse(Last(output, "scoreLabel")) >= 300);
        Assert.Equal("Reach over 3oo meters", Last(output, "missionPanelDescritpion"));
        // 1 s after the show, Box's second value for the mission panel reads 285.
        Assert.Equal(285, Box(output, "missionPanel")[1]);
        Assert.Equal("2", Pref(prefs, "levelMission"));
        Assert.Equal("70", Pref(prefs, "coins"));
    }

    /// <summary>
    /// Runs once and is shared by Job20 and Job24. It prefills the daily hunt and kill count,
    /// strikes 12 times, then goes 25 s without striking, which is long enough to die. It returns
    /// the transcript and the prefs file.
    /// </summary>
    static readonly Lazy<(string, string)> Death = new Lazy<(string, string)>(() =>
    {
        string prefs = NewPrefs(Known + "todayHunt=99\nkilledEnemies=4\n");
        return (RunOn(prefs, ToGame + Repeat(Strike, 12) + "wait 25\nkey UpArrow\nwait 0.5\nshow\nshow gameOverPanel\nshow SamuraiHero\n"), prefs);
    });

    [Fact]
    public void Job20DeathShowsGameOverAndCountsTheHunt()
    {
        (string output, string prefs) = Death.Value;
        Assert.StartsWith("active True", Last(output, "gameOverPanel"));
        Assert.EndsWith("frameset AnimarionDie", Last(output, "SamuraiHero"));
        int score = int.Parse(Last(output, "scoreGO"));
        // The resume price is half the final score, rounded down by integer division, so a score
        // of 37 costs 18.
        Assert.Equal("" + score / 2, Last(output, "resumeNeed"));
        // Kills are recovered from the run's coins at 3 per kill.
        int kills = int.Parse(Last(output, "coinsInLevel")) / 3;
        Assert.True(kills > 0);
        // With todayHunt at 99, the kills complete the daily hunt: it is marked finished, the
        // needed count reads 150 and 100 coins are saved.
        Assert.Equal(new[] { "" + (99 + kills), "" + (4 + kills), "1", "150", "100" },
            new[] { "todayHunt", "killedEnemies", "todayHuntNeededFinished", "todayHuntNeeded", "coins" }.Select(k => Pref(prefs, k)));
        // The ad comes up directly before the USUB log at death.
        Assert.Contains("log: ads shown\nlog: USUB", output);
        // Hit to death in a jump over a building: the fall goes on onto its roof.
        string onRoof = Run(ToGame + Repeat("tap jumpInput\nwait 0.6\n", 24) + "tap jumpInput\nwait 0.4\nshow SamuraiHero\n", Known, "6");
        Assert.EndsWith("frameset AnimarionDie", Last(onRoof, "SamuraiHero"));
    }

    [Fact]
    public void Job21ResumeAfterDeathOnlyWithEnoughCoins()
    {
        // A death with no coins: the tap on contine leaves the game-over panel up.
        Assert.StartsWith("active True", Last(Run(ToGame + "wait 25\ntap contine\nshow gameOverPanel\n", Known), "gameOverPanel"));
        // With 1000 coins, the tap on contine can pay for the resume.
        string prefs = NewPrefs(Known + "coins=1000\n");
        string output = RunOn(prefs, ToGame + "wait 25\nshow\ntap contine\nshow gameOverPanel\nshow progressBarHealth\nshow\nwait 1\nshow\n");
        // The saved coins drop by exactly the shown resume price.
        int price = int.Parse(Last(output, "resumeNeed"));
        Assert.Equal("" + (1000 - price), Pref(prefs, "coins"));
        Assert.StartsWith("active False", Last(output, "gameOverPanel"));
        // Resuming refills health to 200, and the score grows over the next second.
        Assert.Equal(200, Box(output, "progressBarHealth")[2]);
        string[] scores = All(output, "scoreLabel");
        Assert.True(int.Parse(scores.Last()) > int.Parse(scores[scores.Length - 2]));
    }

    [Fact]
    public void Job22PauseFreezesAndShowsRunCoins()
    {
        // 10 strikes, then a pause with 2 s frozen, then an unpause and 1 s of play.
        string output = Run(ToGame + Repeat(Strike, 10) + "show\ntap pauseButton\nshow\nshow pausePanel\nshow element1\nwait 2\nshow element1\n"
            + "tap pauseButton\nwait 1\nshow element1\nshow pausePanel\n", Known);
        float[] x = All(output, "element1").Select(s => Numbers(s)[0]).ToArray();
        // element1 does not move during the 2 s pause and has moved 1 s after the second pause
        // tap.
        Assert.True(x[0] == x[1] && x[2] != x[1], string.Join(" ", x));
        // The pause panel shows the same coin count as the run.
        Assert.Equal(Last(output, "earnedCoins"), Last(output, "coinsInLevelPause"));
        Assert.Equal(new[] { "active True", "active False" }, All(output, "pausePanel").Select(s => s.Split(',')[0]));
    }

    [Fact]
    public void Job23BackHomeKeepsCoinsAndTheTopEightScores()
    {
        // Eight scores are already saved, so this run's score competes for a place.
        string prefs = NewPrefs("firstPlay=1\n" + Today + "\ncoins=20\nlocalScore1=800\nlocalScore2=500\nlocalScore3=300\nlocalScore4=110\n"
            + "localScore5=100\nlocalScore6=90\nlocalScore7=80\nlocalScore8=70\n");
        string output = RunOn(prefs, ToGame + Repeat(Strike, 13) + "show\ntap pauseButton\ntap resumeHome\n");
        int[] scores = { 800, 500, 300, 110, 100, 90, 80, 70, int.Parse(Last(output, "scoreLabel")) };
        // The eight kept are the top eight of the nine, stored in descending order as localScore1
        // to localScore8.
        Assert.Equal(scores.OrderByDescending(v => v).Take(8).Select(v => "" + v), Enumerable.Range(1, 8).Select(i => Pref(prefs, "localScore" + i)));
        // Leaving through home adds the run's coins to the 20 saved.
        Assert.Equal("" + (20 + int.Parse(Last(output, "earnedCoins"))), Pref(prefs, "coins"));
        Assert.EndsWith("scene: MainMenu\ntapped resumeHome\n", output);
    }

    [Fact]
    public void Job24MusicLoopsAndFadesOnDeath()
    {
        string output = Death.Value.Item1;
        // mainMusic starts at least three times in the death run.
        Assert.True(output.Split('\n').Count(l => l == "log: sound: mainMusic plays") >= 3);
        // Volume readings of 0.8 and 0.6 both appear.
        Assert.Contains("log: sound: mainMusic volume 0.8\n", output);
        Assert.Contains("log: sound: mainMusic volume 0.6\n", output);
    }

    [Fact]
    public void Job25FacebookLoginCompetitionInviteAndScore()
    {
        // A temp JSON file lists the users. "me" is id 1, and ids 2 to 8 follow, of whom ids 2 to
        // 4 carry scores 20, 30 and 40 (i × 10 for i < 5).
        string users = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(users, "{\"me\":\"1\",\"users\":[{\"id\":\"1\",\"first_name\":\"Ana\",\"name\":\"Ana A\"}"
            + string.Concat(Enumerable.Range(2, 7).Select(i => ",{\"id\":\"" + i + "\",\"first_name\":\"F" + i + "\",\"name\":\"F" + i + " X\"" + (i < 5 ? ",\"score\":" + i * 10 : "") + "}")) + "]}");
        string prefs = NewPrefs(Today + "\nlocalScore1=5\n");
        string output = RunOn(prefs, "wait 6.1\ntap loginButton\nwait 0.1\nshow facebookLoginPopUp\ntap comptetetionButton\nshow\nshow row1Invite\nshow row4Invite\ntap row6Invite\ntap facebookNextButton\nshow\nshow row3\n"
            + "tap exitPopUp\nshow competitonPopUp\ntap playButton\ntap goButton\nwait 5.1\nwait 25\ntap home\nwait 0.1\ntap comptetetionButton\nshow\n", "1", users);
        Assert.Equal("Ana", All(output, "facebookName")[0]);
        Assert.StartsWith("active False", Last(output, "facebookLoginPopUp"));
        // Users with a score come first, highest first, under their full name, then the rest under
        // their first name. Entries 7 and 8 are rows 1 and 2 of the second page, read as their
        // second appearance.
        Assert.Equal(new[] { "F4 X", "F3 X", "F2 X", "Ana", "F5", "F6", "F7", "F8" },
            Enumerable.Range(1, 8).Select(i => All(output, "row" + (i > 6 ? i - 6 : i) + "Name")[i > 6 ? 1 : 0]));
        // The top row shows the highest friend score, 40.
        Assert.Equal("40", All(output, "row1Score")[0]);
        // Row 1, which holds a score, has no invite button; row 4 has one.
        Assert.Equal(new[] { "active False", "active True" }, new[] { "row1Invite", "row4Invite" }.Select(n => All(output, n)[0].Split(',')[0]));
        // Row 6 holds id 6, so its invite sends the app request to 6.
        Assert.EndsWith(" to 6", Last(output, "log: app request"));
        // Eight users fill six rows and then two, so row 3 of the second page is hidden.
        Assert.StartsWith("active False", All(output, "row3")[0]);
        Assert.StartsWith("active False", Last(output, "competitonPopUp"));
        // After a game, a death and home, the score upload is logged and the player tops the board
        // under full name.
        Assert.Contains("log: Upisuje se skor u bazu", output);
        Assert.Equal("Ana A", All(output, "row1Name").Last());
        // A second run on the same prefs shows the name without a login tap and keeps the player
        // in first place with the same score.
        string again = RunOn(prefs, "wait 6.2\ntap comptetetionButton\nshow\ntap facebookNextButton\nshow\n", "1", users);
        Assert.Equal("Ana", Last(again, "facebookName"));
        Assert.Equal(new[] { "Ana A", "F4 X", "F3 X", "F2 X", "F5", "F6", "F7", "F8" }, again.Split('\n').Where(l => l.StartsWith("row") && l.IndexOf("Name: ") == 4).Select(l => l.Substring(10)));
        Assert.Equal(Last(output, "row1Score"), All(again, "row1Score")[0]);
        // Playing offline leaves the name empty.
        Assert.Equal("", Last(Run("wait 6.1\ntap offlineButton\nwait 0.1\nshow\n"), "facebookName"));
        // A login cancelled (no "me") stores nothing; a failed profile request shows its error.
        string cancelled = NewPrefs(), unlisted = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(users, "{\"users\":[]}");
        System.IO.File.WriteAllText(unlisted, "{\"me\":\"9\",\"users\":[]}");
        // Once "me" is gone from the users file, the login adds nothing to the transcript after
        // its wait.
        Assert.EndsWith("tapped loginButton\nwaited 0.1 s\n", RunOn(cancelled, "wait 6.1\ntap loginButton\nwait 0.1\n", "1", users));
        Assert.Null(Pref(cancelled, "facebookInit"));
        // An id absent from the users list makes the status label show GRESKA!.
        Assert.Equal("GRESKA!", Last(Run("wait 6.1\ntap loginButton\nwait 0.1\nshow\n", "", "1", unlisted), "status"));
    }

    [Fact]
    public void Job26BackgroundAndMenuMotion()
    {
        string menu = Run("wait 6.2\nshow animation\nwait 2\nshow animation\nwait 0.6\nshow animation\n", Known);
        // The last word of each menu animation reading: run, then a strike 2 s later, then run
        // again 0.6 s after that.
        Assert.Equal(new[] { "run", "AnimarionStrike2", "run" }, All(menu, "animation").Select(s => s.Substring(s.LastIndexOf(' ') + 1)));
        string output = Run(ToGame + "wait 2\nshow floor1\nshow element1\nshow particle\nwait 2.5\nshow floor1\nwait 0.5\nshow element1\nshow element2\nwait 1\nshow particle\n", Known);
        float[] floor = All(output, "floor1").Select(s => Numbers(s)[0]).ToArray();
        // floor1's first coordinate rises over 2.5 s but stays below 0.
        Assert.True(floor[0] < floor[1] && floor[1] < 0, string.Join(" ", floor));
        float[] element = All(output, "element1").Select(s => Numbers(s)[0]).ToArray();
        Assert.True(element[1] > element[0], string.Join(" ", element));
        // element1 and element2 sit between 794 and 801 apart along the first coordinate.
        Assert.InRange(Box(output, "element1")[0] - Box(output, "element2")[0], 794, 801);
        // After 2 s the particle is no longer at (480, 100), and 3.5 s later no object of that
        // name exists.
        Assert.DoesNotContain("(480, 100)", All(output, "particle")[0]);
        Assert.Equal("error: no object named particle", output.Split('\n').Last(l => l.Contains("particle")));
    }
}

// The rules that the jobs rest on, run the same way.
public class GameRuleTests
{
    [Fact]
    public void ShopItemPriceRisesAndStopsAtFive()
    {
        string prefs = NewPrefs(Known + "coins=10000\n");
        // Six noJump taps, the sixth one past the cap.
        string output = RunOn(prefs, "wait 6.1\ntap playButton\n" + Repeat("tap noJump\n", 6) + "show\nshow noJumpCoin5\n");
        // 450 coins leave the 10000, the level stops at 5 and the price shown is 150.
        Assert.Equal("150", Last(output, "_noJumpPrice"));
        Assert.StartsWith("active True", Last(output, "noJumpCoin5"));
        Assert.Equal(new[] { "5", "9550" }, new[] { "skillpotNoJump", "coins" }.Select(k => Pref(prefs, k)));
    }

    [Fact]
    public void SkillBoxStopsAtLevelFive()
    {
        string prefs = NewPrefs(Known + "coins=1000\nskillspeed=4\n");
        // From level 4, the first upgrade tap costs 100 and reaches 5. The second tap changes
        // nothing, and the coins stay at 900.
        string output = RunOn(prefs, "wait 6.1\ntap skillsButton\ntap speedUpgrade\ntap speedUpgrade\nshow\nshow speedLevel5\n");
        Assert.Equal("900", Last(output, "coins"));
        Assert.StartsWith("active True", Last(output, "speedLevel5"));
        Assert.Equal(new[] { "5", "900" }, new[] { "skillspeed", "coins" }.Select(k => Pref(prefs, k)));
    }

    [Fact]
    public void SkillLevelsRaiseTheDoubleJumpAndShortenTheStrikeCooldown()
    {
        // Four strikes 0.57 s apart, then a double jump sampled 16 times every 0.05 s.
        string play = "tap goButton\nwait 5.1\nwait 1.5\n" + Repeat("tap SamuraiStrikeJoyistick\nwait 0.57\n", 4)
            + "wait 1\ntap jumpInput\nwait 0.2\ntap jumpInputTwo\n" + Repeat("wait 0.05\nshow SamuraiHero\n", 16);
        string plain = Run("wait 6.1\ntap playButton\n" + play, Known);
        // Two attack and two jump upgrades, paid from 460 coins.
        string skilled = Run("wait 6.1\ntap playButton\n" + Repeat("tap attack\ntap jump\n", 2) + play, Known + "coins=460\n");
        // With strikes 0.57 s apart, the plain run logs two Uzeto lines and the skilled run four.
        Assert.Equal(new[] { 2, 4 }, new[] { plain, skilled }.Select(o => o.Split('\n').Count(l => l.StartsWith("log: Uzeto"))));
        float[] peak = new[] { plain, skilled }.Select(o => All(o, "SamuraiHero").Max(s => Numbers(s)[1])).ToArray();
        // The skilled double jump peaks 30 to 50 higher.
        Assert.InRange(peak[1] - peak[0], 30, 50);
    }

    [Fact]
    public void ABestScoreOver1500HoldsBackTheStrongerEnemies()
    {
        string survive = "tap SamuraiStrikeJoyistick\nwait 0.6\ntap SamuraiStrikeJoyistick\nwait 0.4\ntap contine\nshow enemyProtoHorse(Clone)\nshow enemyProtoTop(Clone)\nshow\n";
        // 62 one-second rounds with a saved best score of 2000 push this run's score past 500.
        string output = Run(ToGame + Repeat(survive, 62), "firstPlay=1\n" + Today + "\nlocalScore1=2000\ncoins=100000\n");
        Assert.True(int.Parse(Last(output, "scoreLabel")) > 500);
        // Horse and top clones never become active.
        Assert.DoesNotContain("(Clone): active True", output);
    }
}
