/*
 * The game's four scenes, built in code the way the Unity inspector would have set them up. Each
 * object is named after the field it fills; buttons and texts sit on a grid of their own, apart from
 * the playing field, so that a tap reaches the named one. Positions, sizes and speeds in the game
 * scene are chosen so that it plays: enemies walk left into the samurai and meet its strike first,
 * a jump can land on a passing building, a pot reaches the foot.
 */
using System;
using UnityEngine;
using PlayHaven;

static class Scenes
{
    /// <summary>
    /// Name of the scene built last; the show command prints it.
    /// </summary>
    public static string current;
    /// <summary>
    /// Grid counter for Button, reset for every scene built, so each scene's grid starts again at
    /// its first place.
    /// </summary>
    static int slot;

    public static void Register()
    {
        // Each name is the key LoadLevel takes; LoadingScreen is the one Program loads first.
        Add("LoadingScreen", LoadingScreenScene);
        Add("MainMenu", MainMenuScene);
        Add("LoadlLevel", LoadLevelScene);
        Add("Samuraj Projekat", GameScene);
    }

    static void Add(string name, Action build)
    {
        // The lambda is what gets registered: every load of the scene sets current, resets slot,
        // logs the name and adds a fresh OT object, and only then runs build.
        Application.RegisterScene(name, () =>
        {
            current = name;
            slot = 0;
            Console.WriteLine("scene: " + name);
            new GameObject("OT").AddComponent<OT>();
            build();
        });
    }

    /// <summary>
    /// Makes a named object, parented if a parent is given, and returns the new component T on it;
    /// every other helper builds on this one.
    /// </summary>
    static T Script<T>(string name, Component parent = null) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Position and size are set on the OT object before activity, so an inactive sprite still
    /// carries its component for a script to activate later.
    /// </summary>
    static T Sprite<T>(string name, float x, float y, float width, float height, Component parent = null, bool active = true) where T : OTObject, new()
    {
        T sprite = Script<T>(name, parent);
        sprite.position = new Vector2(x, y);
        sprite.size = new Vector2(width, height);
        sprite.gameObject.SetActive(active);
        return sprite;
    }

    static OTSprite Sprite(string name, float x, float y, float width, float height, Component parent = null, bool active = true)
    {
        return Sprite<OTSprite>(name, x, y, width, height, parent, active);
    }

    static T Button<T>(string name, Component parent = null, bool active = true) where T : OTObject, new()
    {
        // slot grows before use, so a scene's first button is slot 1. Twenty a row, 100 apart, 80
        // wide: slot 1 is at (3100, 3000), slot 19 at (4900, 3000), slot 20 at (3000, 3100),
        // leaving a 20-unit gap so no two overlap.
        slot++;
        return Sprite<T>(name, 3000 + slot % 20 * 100, 3000 + slot / 20 * 100, 80, 80, parent, active);
    }

    static OTSprite Button(string name, Component parent = null, bool active = true)
    {
        return Button<OTSprite>(name, parent, active);
    }

    static OTTextSprite Text(string name, Component parent = null, string text = "", bool active = true)
    {
        // Texts share the counter with buttons, so each text uses up a grid place and moves every
        // button made after it.
        OTTextSprite sprite = Button<OTTextSprite>(name, parent, active);
        sprite.text = text;
        return sprite;
    }

    static OTSprite[] Marks(string name, Component parent)
    {
        OTSprite[] marks = new OTSprite[5];
        // Five inactive buttons named name1 to name5, each taking the next grid place.
        for (int i = 0; i < marks.Length; i++) marks[i] = Button(name + (i + 1), parent, false);
        return marks;
    }

    static void LoadingScreenScene()
    {
        LoadingScreen screen = Script<LoadingScreen>("LoadingScreen");
        // The advertisement is a bare object with no sprite or script on it.
        screen.advertisement = new GameObject("advertisement");
    }

    static void MainMenuScene()
    {
        MainMenuScript m = Script<MainMenuScript>("MainMenu");
        // Creation order fixes grid places: coins takes slot 1 at (3100, 3000), playButton slot 2
        // at (3200, 3000), and so on down the method.
        m.coins = Text("coins");
        m.playButton = Button("playButton");
        m.missionButton = Button("missionButton");
        m.leaderBoradButton = Button("leaderBoradButton");
        m.skillsButton = Button("skillsButton");
        // The three panels share one position and size and start active; their buttons and texts
        // are parented to them but still take grid places.
        m.missionPanel = Sprite("missionPanel", 1500, 46.39f, 600, 400);
        m.missionButtonExit = Button("missionButtonExit", m.missionPanel);
        m.missionReset = Button("missionReset", m.missionPanel);
        m.missionDescriptions = Text("missionDescriptions", m.missionPanel);
        m.missionNumber = Text("missionNumber", m.missionPanel);
        m.missionRewardDesc = Text("missionRewardDesc", m.missionPanel);
        m.leaderBoradPanel = Sprite("leaderBoradPanel", 1500, 46.39f, 600, 400);
        m.leaderBoradNames = Text("leaderBoradNames", m.leaderBoradPanel);
        m.leaderBoradScores = Text("leaderBoradScores", m.leaderBoradPanel);
        m.leaderBoradExit = Button("leaderBoradExit", m.leaderBoradPanel);
        m.skillsPanel = Sprite("skillsPanel", 1500, 46.39f, 600, 400);
        m.skillsExit = Button("skillsExit", m.skillsPanel);
        // Four record texts named listOfRecords1 to listOfRecords4.
        m.listOfRecords = new OTTextSprite[4];
        for (int i = 0; i < 4; i++) m.listOfRecords[i] = Text("listOfRecords" + (i + 1));
        m.dialyHunt = Text("dialyHunt");
        m.dialyHunt2 = Text("dialyHunt2");
        m.dialyHunt3 = Text("dialyHunt3");
        m.dialyHuntReward = Text("dialyHuntReward");
        // dialy holds the same four text sprites as the fields above, as references and not
        // copies.
        m.dialy = new[] { m.dialyHunt, m.dialyHunt2, m.dialyHunt3, m.dialyHuntReward };
        // Pop-ups start inactive at the origin, off the grid.
        m.commercialPopUp = Sprite("commercialPopUp", 0, 0, 600, 400, null, false);
        // Only the reward pop-up's GameObject is kept, so its button is parented through its
        // transform.
        m.rewardPopUp = Sprite("rewardPopUp", 0, 0, 600, 400, null, false).gameObject;
        m.buttonForRewardPopUp = Button("buttonForRewardPopUp", m.rewardPopUp.transform);
        m.facebookLoginPopUp = Sprite("facebookLoginPopUp", 0, 0, 600, 400, null, false).gameObject;
        m.playHaven = Script<PlayHavenContentRequester>("PlayHavenContentRequester");
        m.playHavenMoreGame = Script<PlayHavenContentRequester>("PlayHavenContentRequesterMoreGame");

        // The Facebook manager is given the same login pop-up object the menu script holds.
        FacebookManager f = Script<FacebookManager>("FacebookManager");
        f.facebookPopUp = m.facebookLoginPopUp;
        f.loginButton = Button("loginButton", m.facebookLoginPopUp.transform);
        f.offlineButton = Button("offlineButton", m.facebookLoginPopUp.transform);
        f.externLoginButton = Button("externLoginButton");
        f.comptetetionButton = Button("comptetetionButton", null, false);
        f.status = Text("status");
        f.name = Text("facebookName");
        f.competitonPopUp = Sprite("competitonPopUp", 0, 0, 600, 400, null, false).gameObject;
        // Named facebookNextButton, and below skillNextButton, because both fields are nextButton
        // and Find and show take the first object of a name.
        f.nextButton = Button("facebookNextButton", f.competitonPopUp.transform);
        f.exitPopUp = Button("exitPopUp", f.competitonPopUp.transform);
        f.facebookTemplate = new FacebookUserTemplate[6];
        // Six friend rows start inactive inside the competition pop-up; each carries name, number
        // and score texts and an invite button, named row1Name through row6Invite.
        for (int i = 0; i < 6; i++)
        {
            FacebookUserTemplate row = Sprite("row" + (i + 1), 0, 0, 500, 50, f.competitonPopUp.transform, false).gameObject.AddComponent<FacebookUserTemplate>();
            row.name = Text("row" + (i + 1) + "Name", row);
            row.number = Text("row" + (i + 1) + "Number", row);
            row.score = Text("row" + (i + 1) + "Score", row);
            row.invite = Button("row" + (i + 1) + "Invite", row);
            f.facebookTemplate[i] = row;
        }

        m.itemPopUp = Sprite("itemPopUp", 0, 0, 800, 500, null, false);
        // The shop script sits on its own object under the item pop-up; Item builds each of its
        // six goods.
        ItemPreGameShop shop = Script<ItemPreGameShop>("ItemPreGameShop", m.itemPopUp);
        shop.coin = Text("coin", m.itemPopUp);
        shop.goButton = Button("goButton", m.itemPopUp);
        // The price passed in is read from the shop right after AddComponent, so the shown price
        // is whatever value the component starts with.
        shop.shield = Item("shield", shop.shieldPrice, m.itemPopUp, out shop._shieldPrice, out shop.shieldCoin);
        shop.jump = Item("jump", shop.jumpPrice, m.itemPopUp, out shop._jumpPrice, out shop.jumpCoin);
        shop.attack = Item("attack", shop.attackPrice, m.itemPopUp, out shop._attackPrice, out shop.attackCoin);
        shop.dragon = Item("dragon", shop.dragonPrice, m.itemPopUp, out shop._dragonPrice, out shop.dragonCoin);
        shop.noJump = Item("noJump", shop.noJumpPrice, m.itemPopUp, out shop._noJumpPrice, out shop.noJumpCoin);
        shop.noAttack = Item("noAttack", shop.noAttackPrice, m.itemPopUp, out shop._noAttackPrice, out shop.noAttackCoin);

        // The skill boxes below all sit at one point on the skills panel and start inactive;
        // utilites, powerUp and store each group two of them.
        SkillControl skills = Script<SkillControl>("SkillControl", m.skillsPanel);
        skills.utilitesMenu = Button("utilitesMenu", m.skillsPanel);
        skills.powerUpMenu = Button("powerUpMenu", m.skillsPanel);
        skills.storeMenu = Button("storeMenu", m.skillsPanel);
        skills.nextButton = Button("skillNextButton", m.skillsPanel);
        // Prices: speed and jump 100, the two pots 80, dragon 300 and invisibility 200.
        skills.utilites = new[] { Box(BoxSkill.TypeSkill.speed, 100, m.skillsPanel), Box(BoxSkill.TypeSkill.jump, 100, m.skillsPanel) };
        skills.powerUp = new[] { Box(BoxSkill.TypeSkill.potNoJump, 80, m.skillsPanel), Box(BoxSkill.TypeSkill.potNoAttack, 80, m.skillsPanel) };
        skills.store = new[] { Box(BoxSkill.TypeSkill.dragon, 300, m.skillsPanel), Box(BoxSkill.TypeSkill.invisibility, 200, m.skillsPanel) };

        AnimMenuControl menuSamurai = Script<AnimMenuControl>("AnimMenuControl");
        menuSamurai.animation = Sprite<OTAnimatingSprite>("animation", -300, -150, 100, 200);
        menuSamurai.animationsName = "AnimarionStrike2";
        RotationElement rotation = Script<RotationElement>("RotationElement");
        rotation.rotationsElement = new OTSprite[3];
        // Three elements at one point, each matched by index with an angle in rotations: 0, 120
        // and 240.
        for (int i = 0; i < 3; i++) rotation.rotationsElement[i] = Sprite("rotationsElement" + (i + 1), 300, 200, 50, 50);
        rotation.rotations = new float[] { 0, 120, 240 };
    }

    // A shop item: its button, its price text and its five coin marks.
    static OTSprite Item(string name, int price, Component popUp, out OTTextSprite priceText, out OTSprite[] marks)
    {
        // For shield this makes _shieldPrice, shieldCoin1 to shieldCoin5 and the shield button, in
        // that grid order.
        priceText = Text("_" + name + "Price", popUp, "" + price);
        marks = Marks(name + "Coin", popUp);
        return Button(name, popUp);
    }

    static OTSprite Box(BoxSkill.TypeSkill type, int price, Component panel)
    {
        // The box is named from the enum member, e.g. speedBox, with speedUpgrade and speedLevel1
        // to speedLevel5 parented to it.
        OTSprite box = Sprite(type + "Box", 198.7471f, 46.39f, 300, 200, panel, false);
        BoxSkill skill = box.gameObject.AddComponent<BoxSkill>();
        skill.currentActiveStill = type;
        skill.price = price;
        skill.upgrade = Button(type + "Upgrade", box);
        skill.level = Marks(type + "Level", box);
        return box;
    }

    static void LoadLevelScene()
    {
        LoadLevel loading = Script<LoadLevel>("LoadLevel");
        // The camera is added through Script like any other component, on an object named camera.
        loading.camera = Script<Camera>("camera");
        loading.wallpapaer = new GameObject("wallpapaer");
        loading.text = Text("text");
        Script<Rotate>("Rotate").rotationsElement = Sprite("rotationsElement", 0, -200, 60, 60);
    }

    static void GameScene()
    {
        EnemyRespawn game = Script<EnemyRespawn>("GameManager");
        // The hero is an animating sprite with the movement script added; manager and hero are
        // then linked both ways.
        SamuraiMovement hero = Sprite<OTAnimatingSprite>("SamuraiHero", -700, -183.4f, 100, 200).gameObject.AddComponent<SamuraiMovement>();
        game.samurai = hero;
        hero.gameManager = game;
        hero.samurai = hero.GetComponent<OTSprite>();

        // hud is a plain object used only as a parent, so the whole head-up group is one entry in
        // activeGUI.
        GameObject hud = new GameObject("hud");
        game.scoreLabel = Text("scoreLabel", hud.transform);
        game.multipleLabel = Text("multipleLabel", hud.transform);
        game.fpss = Text("fpss", hud.transform);
        // earnedCoins and hits start showing 0; hitsHeader starts hidden.
        game.earnedCoins = Text("earnedCoins", hud.transform, "0");
        game.hits = Text("hits", hud.transform, "0");
        game.hitsHeader = Text("hitsHeader", hud.transform, "HITS", false);
        hero.progressBarHealth = Sprite("progressBarHealth", -300, 280, 200, 20, hud.transform);
        // Six jump buttons under hud, each in its own grid place.
        hero.jumpInput = Button("jumpInput", hud.transform);
        hero.jumpInputTwo = Button("jumpInputTwo", hud.transform);
        hero.jumpInputThree = Button("jumpInputThree", hud.transform);
        hero.jumpInputFour = Button("jumpInputFour", hud.transform);
        hero.jumpInputFive = Button("jumpInputFive", hud.transform);
        hero.jumpInputSix = Button("jumpInputSix", hud.transform);
        hero.SamuraiStrikeJoyistick = Button("SamuraiStrikeJoyistick");
        hero.buttonShield = Button<OTAnimatingSprite>("buttonShield", null, false);
        hero.buttonZmaj = Button<OTAnimatingSprite>("buttonZmaj", null, false);
        // The manager's invisibility and dragon buttons are the hero's shield and dragon buttons:
        // the same objects under two names.
        game.buttonInvisibility = hero.buttonShield.gameObject;
        game.buttonDragon = hero.buttonZmaj.gameObject;
        game.pauseButton = Button("pauseButton");
        game.activeGUI = new[] { hud, hero.SamuraiStrikeJoyistick.gameObject, game.buttonInvisibility, game.buttonDragon, game.pauseButton.gameObject };

        // Body and foot share x -312.44; the foot sits 140 below the body, and 3.4 below the floor
        // sprite and pots at -320, so with height 40 each their boxes overlap by 36.6.
        hero.samuraiCollision = Sprite("samuraiCollision", -312.44f, -183.4f, 80, 200);
        hero.samuraiCollision.gameObject.AddComponent<AdditionCollisionType>().type = AdditionCollisionType.CollisonsType.samurai;
        hero.samuraiFoot = Sprite("samuraiFoot", -312.44f, -323.4f, 60, 40);
        hero.samuraiFoot.gameObject.AddComponent<SamuraiFoot>();
        hero.samuraiFoot.gameObject.AddComponent<AdditionCollisionType>().type = AdditionCollisionType.CollisonsType.floor;
        hero.samuraiHit = new SamuraiHit[3];
        for (int i = 0; i < 3; i++)
        {
            // Three strike boxes 40 wide at x -200, -160 and -120, right of the body, so an enemy
            // walking left reaches them before the body at -312.44.
            OTSprite reach = Sprite("samuraiHit" + (i + 1), -200 + 40 * i, -183.4f, 40, 200);
            hero.samuraiHit[i] = reach.gameObject.AddComponent<SamuraiHit>();
            hero.samuraiHit[i].hit = reach;
        }
        // Shield, pot text, jump particle and splatters start hidden until the game shows them.
        hero.shieldSamurai = Sprite("shieldSamurai", -400, -210, 250, 250, null, false);
        hero.potEffect = Text("potEffect", null, "", false);
        hero.samuraiJumoDownParticle = Sprite<OTAnimatingSprite>("samuraiJumoDownParticle", -312.44f, -280, 100, 30, null, false);
        hero.damageBackground = Sprite("damageBackground", 0, 0, 960, 640);
        hero.splatt1 = Sprite("splatt1", 0, 0, 300, 300, null, false);
        hero.splatt2 = Sprite("splatt2", 100, 50, 300, 300, null, false);

        hero.zmajSamurai = Sprite<OTAnimatingSprite>("zmajSamurai", -250, 0, 200, 120, null, false);
        // The dragon script lives on the dragon sprite and points back at it.
        ZmajMovement dragon = hero.zmajSamurai.gameObject.AddComponent<ZmajMovement>();
        dragon.zmaj = hero.zmajSamurai;
        dragon.imageEffect = Sprite("imageEffect", -250, 0, 300, 200, null, false);
        dragon.zmajFire = Sprite<OTAnimatingSprite>("zmajFire", -250, 30, 100, 60, null, false);
        dragon.zmajCollider = Sprite("zmajCollider", 0, -200, 100, 200, null, false);
        // The dragon collider's script is given its own sprite.
        dragon.zmajCollider.gameObject.AddComponent<ZmajCollider>().element = dragon.zmajCollider;
        // Collision is switched on for body, foot, dragon collider and the three strike boxes once
        // all of them exist.
        foreach (OTSprite body in new[] { hero.samuraiCollision, hero.samuraiFoot, dragon.zmajCollider }) body.collidable = true;
        foreach (SamuraiHit reach in hero.samuraiHit) reach.hit.collidable = true;
        // The fire strike starts active but far off the field, at (-3000, -3000).
        game.zmajFireStrike = Sprite<OTAnimatingSprite>("zmajFireStrike", -3000, -3000, 150, 150);

        OTSounds sounds = Script<OTSounds>("OTSounds");
        // One sound clip, mainMusic, 4 long and marked ready to play.
        sounds.soundClips = new[] { new OTSoundClip { name = "mainMusic", clip = new AudioClip { name = "mainMusic", length = 4, isReadyToPlay = true } } };

        game.missionPanel = Sprite("missionPanel", 189, 641, 400, 120);
        game.missionPanelDescritpion = Text("missionPanelDescritpion", game.missionPanel);
        game.nightBackgroud = Sprite("nightBackgroud", 0, 0, 960, 640);
        // Game over, pause and tutorial panels start hidden, each with its own buttons and texts
        // parented to it.
        game.gameOverPanel = Sprite("gameOverPanel", 0, 0, 600, 400, null, false);
        game.home = Button("home", game.gameOverPanel);
        game.contine = Button("contine", game.gameOverPanel);
        game.resumeNeed = Text("resumeNeed", game.gameOverPanel);
        game.coinsInLevel = Text("coinsInLevel", game.gameOverPanel);
        game.scoreGO = Text("scoreGO", game.gameOverPanel);
        game.pausePanel = Sprite("pausePanel", 0, 0, 600, 400, null, false);
        game.resumeButton = Button("resumeButton", game.pausePanel);
        game.resumeHome = Button("resumeHome", game.pausePanel);
        game.coinsInLevelPause = Text("coinsInLevelPause", game.pausePanel);
        game.tutorialPanel = Sprite("tutorialPanel", 0, 0, 600, 400, null, false).gameObject;
        game.continueTutorial = Button("continueTutorial", game.tutorialPanel.transform);
        game.tutorialDescription = Text("tutorialDescription", game.tutorialPanel.transform);
        game.tutorialDescription2 = Text("tutorialDescription2", game.tutorialPanel.transform);
        game.tutorialImage = Sprite("tutorialImage", 0, 0, 200, 200, game.tutorialPanel.transform);
        game.texturesTutorial = new Texture[3];
        // Three textures named tutorial1 to tutorial3 for the tutorial image.
        for (int i = 0; i < 3; i++) game.texturesTutorial[i] = new Texture { name = "tutorial" + (i + 1) };

        // The number is each prototype's place in the far-off row: enemyProto at x -5000, enemyRed
        // at -5300, up to enemyFire at place 10, x -8000.
        game.enemyProto = Enemy<EnemyMove>("enemyProto", 0, 80, 150);
        game.enemyRed = Enemy<EnemyMove>("enemyRed", 1, 80, 150);
        game.enemyProtoHorse = Enemy<EnemyMove>("enemyProtoHorse", 2, 120, 150);
        game.enemyArrowMan = Enemy<ArrowMan>("enemyArrowMan", 3, 80, 150);
        game.enemyArrow = Enemy<ArrowFly>("enemyArrow", 4, 60, 20);
        // The arrow prototype is set to speed 0 after Enemy gave it 300.
        game.enemyArrow.GetComponent<ArrowFly>().speed = 0;
        game.enemyProtoTop = Enemy<Topdzija>("enemyProtoTop", 5, 80, 120);
        game.enemyTopBase = Enemy<EnemyMove>("enemyTopBase", 6, 100, 30);
        game.enemyTopBullet = Enemy<EnemyMove>("enemyTopBullet", 7, 60, 40);
        // enemyTopBase and enemyTopBullet are not collidable, unlike the enemies before them.
        game.enemyTopBase.GetComponent<OTSprite>().collidable = game.enemyTopBullet.GetComponent<OTSprite>().collidable = false;
        GameObject bullet = Enemy<Bullet>("bullet", 8, 30, 30);
        // The bullet alone moves right, and at 500 instead of 300.
        bullet.GetComponent<Bullet>().side = EnemyMove.Side.right;
        bullet.GetComponent<Bullet>().speed = 500;
        Topdzija top = game.enemyProtoTop.GetComponent<Topdzija>();
        // The Topdzija script gets the bullet and all three parts of its group, its own object
        // included.
        top.bullet = bullet;
        top.topg = game.enemyTopBullet;
        top.baseTop = game.enemyTopBase;
        top.top = game.enemyProtoTop;
        // These three leave the far-off row for fixed points between x 747 and 839, overriding the
        // position their place gave.
        game.enemyProtoTop.transform.position = new Vector3(839, -250.97f, 0);
        game.enemyTopBase.transform.position = new Vector3(761, -292.5f, 0);
        game.enemyTopBullet.transform.position = new Vector3(747, -267, 0);
        game.enemyFireman = Enemy<Fireman>("enemyFireman", 9, 80, 150);
        game.enemyFireman.GetComponent<Fireman>().fireman = game.enemyFireman.GetComponent<OTAnimatingSprite>();
        game.enemyFireman.GetComponent<OTSprite>().collidable = false;
        game.enemyFire = Enemy<Fire>("enemyFire", 10, 80, 60);

        string[] buildings = { "buildingProto", "buildingProtoBaracka", "buildingLong", "buildingLongDuplex", "buildingLongDuplexAdds",
            "buildingB5", "buildingB5Adds", "buildingB4", "buildingB4Adds", "buildingB4Adds2", "buildingGate" };
        GameObject[] built = new GameObject[buildings.Length];
        for (int i = 0; i < buildings.Length; i++)
        {
            // Roofs start at x 900; a name containing Adds adds 320 and a name ending in 2 another
            // 320: buildingB5Adds lands at 1220, buildingB4Adds2 at 1540.
            OTSprite roof = Sprite(buildings[i], 900 + (buildings[i].Contains("Adds") ? 320 : 0) + (buildings[i].EndsWith("2") ? 320 : 0), -230, 300, 40, null, false);
            roof.collidable = true;
            Building building = roof.gameObject.AddComponent<Building>();
            building.element = roof;
            building.speed = 300;
            building.side = Building.Side.left;
            building.finalXCordinate = -1400;
            building.samurai = hero;
            // Each roof is hidden, collidable and has its Building script disabled, heading left
            // at 300 to x -1400 like the enemies.
            building.enabled = false;
            built[i] = roof.gameObject;
        }
        // These indices follow the order of the buildings array; changing one means changing the
        // other.
        game.buildingProto = built[0];
        game.buildingProtoBaracka = built[1];
        game.buildingLong = built[2];
        game.buildingLongDuplex = built[3];
        game.buildingLongDuplexAdds = built[4];
        game.buildingB5 = built[5];
        game.buildingB5Adds = built[6];
        game.buildingB4 = built[7];
        game.buildingB4Adds = built[8];
        game.buildingB4Adds2 = built[9];
        game.buildingGate = built[10];

        game.potNoJump = PotPrototype("potNoJump", Pot.TypeOfPot.noJump, hero);
        game.potNoAttack = PotPrototype("potNoAttack", Pot.TypeOfPot.noAttack, hero);
        // Places 11 and 12 continue the enemy row at x -8300 and -8600 before the loop below moves
        // them.
        game.potNoJumpParticle = Enemy<EnemyMove>("potNoJumpParticle", 11, 40, 40);
        game.potNoAttackParticle = Enemy<EnemyMove>("potNoAttackParticle", 12, 40, 40);
        foreach (GameObject particle in new[] { game.potNoJumpParticle, game.potNoAttackParticle })
        {
            // Both particles then sit near the pots' start at (900, -290), not collidable and
            // hidden.
            particle.transform.position = new Vector3(900, -290, 0);
            particle.GetComponent<OTSprite>().collidable = false;
            particle.SetActive(false);
        }

        BackoroundMovement background = Script<BackoroundMovement>("BackoroundMovement");
        // Two floor strips 1985 wide, the second starting at x 1985, so they sit edge to edge.
        background.floor = new[] { Sprite("floor1", 0, -259.69f, 1985, 80), Sprite("floor2", 1985, -259.69f, 1985, 80) };
        // A separate floor at y -320 carries FloorMove; this is the height the foot and pots
        // overlap.
        Sprite("floor", 0, -320, 1985, 40).gameObject.AddComponent<FloorMove>();
        // The two elements at x 0 and 800 each take the other's sprite as correction; only the
        // second has inRow 2.
        ElementMove first = Mover("element1", 0), second = Mover("element2", 1);
        first.correction = second.element;
        second.correction = first.element;
        second.inRow = 2;
        ParticleMove particles = Script<ParticleMove>("particle");
        particles.element = particles.transform;
        // The particle script moves its own transform, starting at (480, 100), left at 200 to x
        // -600.
        particles.transform.position = new Vector3(480, 100, 0);
        particles.speed = 200;
        particles.side = ParticleMove.Side.left;
        particles.finalXCordinate = -600;
    }

    // A prototype enemy: active far from the field (its clones are not activated by the game), its
    // mover disabled; the clone's mover is enabled by EnemyRespawn.
    static GameObject Enemy<T>(string name, int place, float width, float height) where T : EnemyMove, new()
    {
        // Places are 300 apart and no prototype is wider than 120, so none of them touch.
        OTAnimatingSprite sprite = Sprite<OTAnimatingSprite>(name, -5000 - 300 * place, -5000, width, height);
        sprite.collidable = true;
        T mover = sprite.gameObject.AddComponent<T>();
        mover.element = sprite;
        // Speed 300, left, final x -1400: the same values buildings and pots get.
        mover.speed = 300;
        mover.side = EnemyMove.Side.left;
        mover.finalXCordinate = -1400;
        mover.enabled = false;
        return sprite.gameObject;
    }

    static GameObject PotPrototype(string name, Pot.TypeOfPot type, SamuraiMovement hero)
    {
        // Pots start hidden at (900, -320), the height of the floor sprite, with Pot disabled.
        OTSprite sprite = Sprite(name, 900, -320, 40, 40, null, false);
        sprite.collidable = true;
        Pot pot = sprite.gameObject.AddComponent<Pot>();
        pot.type = type;
        pot.element = sprite;
        pot.speed = 300;
        pot.side = Pot.Side.left;
        pot.finalXCordinate = -1400;
        pot.samurai = hero;
        pot.enabled = false;
        return sprite.gameObject;
    }

    static ElementMove Mover(string name, int index)
    {
        // index puts the elements 800 apart; each is 806 wide, so neighbours overlap by 6.
        ElementMove mover = Sprite(name, 800 * index, 150, 806, 200).gameObject.AddComponent<ElementMove>();
        mover.element = mover.GetComponent<OTSprite>();
        mover.speed = 300;
        mover.side = ElementMove.Side.left;
        // Each element runs left at 300 to x -1200 with back-to x 400 and corrections on.
        mover.finalXCordinate = -1200;
        mover.backToXCordinate = 400;
        mover.isNeedCorrections = true;
        return mover;
    }
}
