/*
 * Builds the main scene in code, in this order: GameManager, the blank sound clips, the
 * achievement list, the other managers, the background, then the canvas with MenuManager and each
 * menu it holds, the cross-promotion panel and the shutter. Each menu comes from Make.Menu under
 * the canvas, gets its labels and buttons, and is stored in a MenuManager field. Question,
 * SoundButton, Stages and Levels build the parts that repeat. GameManager is made first because
 * the canvas scaler and the promo panel are stored on it later. Sounds is public so a level played
 * alone can make its own SoundManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The main scene as the Unity scene held it: the managers, the background and the canvas with
/// every menu of MenuManager, the cross-promotion panel and the shutter. Each button calls the
/// handler a player reaches with it.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// The scene Program loads when no argument is given, and the one name Commands.Build sends
    /// here.
    /// </summary>
    public const string Name = "Main";

    /// <summary>
    /// A name missing from both lists makes SoundManager.GetClip log and return null, so PlaySfx or
    /// PlayMusic for it does nothing.
    /// </summary>
    static readonly string[] Effects = { "MoveIn", "MoveOut", "Button1", "Button2", "Star", "sound_locked",
        "sound_elephant_awakened", "sound_elephant_cry", "sound_giraffe", "sound_owl_jump", "sound_owl_click",
        "sound_penguin", "sound_pig", "sound_zebra", "sound_cow_normal", "sound_cow_crazy" };
    static readonly string[] Tracks = { "sound_snoring", "musicMenu", "musicForest", "musicDesert", "musicIsland" };

    /// <summary>A blank clip for every sound name the code plays: effects of 1 s, tracks of 30 s.</summary>
    public static SoundManager Sounds()
    {
        SoundManager sounds = Make.Obj("SoundManager").AddComponent<SoundManager>();
        // Length is given in samples at 44100 per second on one channel, so 44100 samples make 1 s
        // and 44100 * 30 = 1,323,000 make 30 s.
        foreach (string clip in Effects) sounds.clips.Add(AudioClip.Create(clip, 44100, 1, 44100, false));
        foreach (string clip in Tracks) sounds.clips.Add(AudioClip.Create(clip, 44100 * 30, 1, 44100, false));
        return sounds;
    }

    static AchievementMap.AchievementEntry Achievement(string id, int steps)
    {
        // The id serves as both display name and ID.
        return new AchievementMap.AchievementEntry { Name = id, ID = id, countOfSteps = steps };
    }

    public static void Build()
    {
        GameManager gm = Make.Obj("GameManager").AddComponent<GameManager>();
        gm.enableAnalytics = true;
        gm.countOfRestrtsBeforeSkip = 3;
        // Five values rising by 50, from 0 to 200.
        gm.starsForOpenStage = new List<int> { 0, 50, 100, 150, 200 };
        gm.gameObject.AddComponent<ReadJson>();

        Sounds();

        // Waking the elephant with each animal takes 10 times; the others unlock in one step.
        List<AchievementMap.AchievementEntry> achievements = new List<AchievementMap.AchievementEntry>();
        // Six animal entries of 10 steps plus six one-step entries give twelve achievements.
        foreach (string animal in new[] { "PIG", "OWL", "ZEBRA", "COW", "GIRAFFE", "PENGUIN" })
            achievements.Add(Achievement("YOUR_ACHIEVEMENT_ID_" + animal, 10));
        foreach (string id in new[] { "YOUR_ACHIEVEMENT_ID_SOCIAL", "YOUR_FACEBOOK_ACHIEVEMENT_ID", "ACHIEVEMENT_ID_STAGE1_STARS",
            "ACHIEVEMENT_ID_STAGE2_STARS", "ACHIEVEMENT_ID_STAGE3_STARS", "ACHIEVEMENT_ID_TUTORIAL" })
            achievements.Add(Achievement(id, 1));
        // The list is turned into an array because that is the field's type.
        Make.Obj("SocialManager").AddComponent<SocialManager>().achievements = achievements.ToArray();

        Make.Obj("StoreManager").AddComponent<StoreManager>();
        AdsManager ads = Make.Obj("AdsManager").AddComponent<AdsManager>();
        ads.unity_ad_android = "1000001";
        ads.adMob_banner_android = "ca-app-pub-0000000000000000/0000000001";
        ads.adMob_interstitial_android = "ca-app-pub-0000000000000000/0000000002";
        Make.Obj("LinksManager").AddComponent<LinksManager>().idGame_android = "com.examplestudio.snoring";
        Make.Obj("LocalNotification").AddComponent<LocalNotification>();

        Background background = Make.Obj("Background").AddComponent<Background>();
        // Six children, added in the order shown, are stored in the same order in backgrounds.
        foreach (string name in new[] { "Menu", "Jungle", "WildWest", "Pirates", "SnowParty", "BeforeTime" })
            background.backgrounds.Add(Make.Obj(name, background.gameObject));

        GameObject canvas = Make.Obj("Canvas");
        // The canvas scaler is kept on GameManager; 800 by 1280 is a portrait reference size.
        gm.mainCanvas = canvas.AddComponent<CanvasScaler>();
        gm.mainCanvas.referenceResolution = new Vector2(800f, 1280f);
        // Every menu below is a child of this canvas and is assigned to a field of this
        // MenuManager.
        MenuManager mm = canvas.AddComponent<MenuManager>();
        mm.canvas = canvas;

        // One list feeds both GameMenu and WinMenu: entries 0 to 3 go to stage1 to stage4.
        List<Sprite> items = new List<Sprite> { Make.Sprite("Banana"), Make.Sprite("Horseshoe"), Make.Sprite("Coin"), Make.Sprite("Snowflake") };

        MainMenu main = Make.Menu<MainMenu>("MainMenu", canvas);
        main.gameName = Make.Label("GameName", main.gameObject);
        Make.Clickable("Play", main.gameObject, main.BT_PlayGame);
        Make.Clickable("Facebook", main.gameObject, main.BT_Facebook);
        Make.Clickable("Rate", main.gameObject, main.BT_RateIt);
        Make.Clickable("Settings", main.gameObject, main.BT_Settings);
        Make.Clickable("MoreGames", main.gameObject, main.BT_MoreGames);
        mm.mainMenu = main;

        mm.stageMenu = Stages(canvas);
        // The five level menus take stages 1 to 5; the sixth stage page has no level menu.
        mm.levels1Menu = Levels(canvas, 1);
        mm.levels2Menu = Levels(canvas, 2);
        mm.levels3Menu = Levels(canvas, 3);
        mm.levels4Menu = Levels(canvas, 4);
        mm.levels5Menu = Levels(canvas, 5);

        HUDMenu hud = Make.Menu<HUDMenu>("HUD", canvas);
        hud.countOfStars = Make.Label("Stars", hud.gameObject);
        mm.HUDMenu = hud;

        GameMenu game = Make.Menu<GameMenu>("GameMenu", canvas);
        game.timer = Make.Obj("Timer", game.gameObject);
        game.timerText = Make.Label("Seconds", game.timer);
        game.item = Make.Obj("Item", game.gameObject);
        // Shadow is added before Icon, so in the UI order the icon draws over its shadow.
        game.sr_shadow = Make.Obj("Shadow", game.item).AddComponent<Image>();
        game.sr_item = Make.Obj("Icon", game.item).AddComponent<Image>();
        game.itemCollected = Make.Obj("Collected", game.item);
        game.stage1 = items[0];
        game.stage2 = items[1];
        game.stage3 = items[2];
        game.stage4 = items[3];
        // The Skip button is kept as a field on the menu, unlike Pause, which only gets its
        // handler.
        game.skipButton = Make.Clickable("Skip", game.gameObject, game.BT_Skipp);
        Make.Clickable("Pause", game.gameObject, game.BT_Pause);
        mm.gameMenu = game;

        PauseMenu pause = Make.Menu<PauseMenu>("PauseMenu", canvas);
        pause.level = Make.Label("Level", pause.gameObject);
        pause.soundButton = SoundButton(pause.gameObject);
        Make.Clickable("Resume", pause.gameObject, pause.BT_UnPause);
        Make.Clickable("Restart", pause.gameObject, pause.BT_Restart);
        Make.Clickable("Levels", pause.gameObject, pause.BT_Levels);
        mm.pauseMenu = pause;

        // The win clip calls the star sounds, then pauses the game.
        WinMenu win = Make.Menu<WinMenu>("WinMenu", canvas);
        foreach (string method in new[] { "PlayStar1", "PlayStar2", "PlayStar3", "SetPause" })
            win.GetComponent<Animator>().AddEvent(null, 0, method);
        // The three slots and the three stars are separate children, so a slot and its star are
        // two objects.
        win.star1OnScene = Make.Obj("Slot1", win.gameObject);
        win.star2OnScene = Make.Obj("Slot2", win.gameObject);
        win.star3OnScene = Make.Obj("Slot3", win.gameObject);
        win.star1 = Make.Obj("Star1", win.gameObject);
        win.star2 = Make.Obj("Star2", win.gameObject);
        win.star3 = Make.Obj("Star3", win.gameObject);
        win.completeText = Make.Label("Result", win.gameObject);
        win.sr_item = Make.Obj("Item", win.gameObject).AddComponent<Image>();
        win.stage1 = items[0];
        win.stage2 = items[1];
        win.stage3 = items[2];
        win.stage4 = items[3];
        Make.Clickable("Next", win.gameObject, win.BT_NextLevel);
        Make.Clickable("Restart", win.gameObject, win.BT_Restart);
        Make.Clickable("Exit", win.gameObject, win.BT_ExitLevel);
        mm.winMenu = win;

        SettingsMenu settings = Make.Menu<SettingsMenu>("SettingsMenu", canvas);
        settings.Headline = Make.Label("Headline", settings.gameObject);
        settings.soundButton = SoundButton(settings.gameObject);
        settings.restorePurchase = Make.Clickable("Restore", settings.gameObject, settings.BT_RestorePurchases);
        Make.Clickable("Credits", settings.gameObject, settings.BT_Credits);
        Make.Clickable("Awards", settings.gameObject, settings.BT_Awards);
        Make.Clickable("Privacy", settings.gameObject, settings.BT_PP);
        Make.Clickable("ClearProgress", settings.gameObject, settings.BT_ClearProgress);
        Make.Clickable("Close", settings.gameObject, settings.BT_Close);
        mm.settingsMenu = settings;

        CreditsMenu credits = Make.Menu<CreditsMenu>("CreditsMenu", canvas);
        credits.Headline = Make.Label("Headline", credits.gameObject);
        credits.text1 = Make.Label("Text1", credits.gameObject);
        credits.text2 = Make.Label("Text2", credits.gameObject);
        credits.text3 = Make.Label("Text3", credits.gameObject);
        credits.text4 = Make.Label("Text4", credits.gameObject);
        Make.Clickable("Close", credits.gameObject, credits.BT_Close);
        mm.creditsMenu = credits;

        StoreMenu store = Make.Menu<StoreMenu>("StoreMenu", canvas);
        store.Headline = Make.Label("Headline", store.gameObject);
        store.Decription1 = Make.Label("Description1", store.gameObject);
        store.Decription2 = Make.Label("Description2", store.gameObject);
        // The lambdas tell BT_Buy which of the two products was chosen, 1 or 2.
        GameObject buy1 = Make.Clickable("Buy1", store.gameObject, () => store.BT_Buy(1));
        GameObject buy2 = Make.Clickable("Buy2", store.gameObject, () => store.BT_Buy(2));
        store.bt1 = buy1.GetComponent<Button>();
        store.bt2 = buy2.GetComponent<Button>();
        // Each price label is a child of its own buy button, which is why Clickable's returned
        // object is kept.
        store.Value1 = Make.Label("Price", buy1);
        store.Value2 = Make.Label("Price", buy2);
        Make.Clickable("Close", store.gameObject, store.BT_Close);
        mm.storeMenu = store;

        InformMenu inform = Make.Menu<InformMenu>("InformMenu", canvas);
        inform.info = Make.Label("Info", inform.gameObject);
        Make.Clickable("Close", inform.gameObject, inform.BT_Close);
        mm.informMenu = inform;

        SkipMenu skip = Make.Menu<SkipMenu>("SkipMenu", canvas);
        // The four dialogs share one layout: a Description label, then Close and Ok, wired to the
        // dialog's own handlers.
        skip.description = Question(skip, skip.BT_Close, skip.BT_Ok);
        mm.skipMenu = skip;

        RateMenu rate = Make.Menu<RateMenu>("RateMenu", canvas);
        // RateMenu receives 5 as its minutesBeforeAutoShow value.
        rate.minutesBeforeAutoShow = 5;
        rate.description = Question(rate, rate.BT_Close, rate.BT_Ok);
        mm.rateMenu = rate;

        AskMenu ask = Make.Menu<AskMenu>("AskMenu", canvas);
        ask.description = Question(ask, ask.BT_Close, ask.BT_Ok);
        mm.askMenu = ask;

        QuitMenu quit = Make.Menu<QuitMenu>("QuitMenu", canvas);
        quit.description = Question(quit, quit.BT_Close, quit.BT_Ok);
        mm.quitMenu = quit;

        UnlockTaleMenu unlock = Make.Menu<UnlockTaleMenu>("UnlockTaleMenu", canvas);
        unlock.Header_text = Make.Label("Header", unlock.gameObject);
        unlock.Description_text = Make.Label("Description", unlock.gameObject);
        unlock.Value1_Description_text = Make.Label("Product", unlock.gameObject);
        // Clickable returns the Buy button, so the Price label becomes its child.
        unlock.Bt1_text = Make.Label("Price", Make.Clickable("Buy", unlock.gameObject, unlock.BT_Buy));
        Make.Clickable("Close", unlock.gameObject, unlock.BT_Close);
        mm.unblockTaleMenu = unlock;

        // This menu and the level menus pass "A_Hide" as the hide event, where the other menus get
        // the default "a_Hide".
        ProcessingMenu processing = Make.Menu<ProcessingMenu>("ProcessingMenu", canvas, "A_Hide");
        processing.processingText = Make.Label("Text", processing.gameObject);
        mm.processingMenu = processing;

        // Its show clip is state 1; the closing clip, state 2, ends in a_Hide.
        GameObject promoPanel = Make.Obj("CrossPromo", canvas, false);
        // The Animator is added here by hand instead of through Make.Menu, because this panel's
        // closing state is 2, not 1; the panel starts inactive.
        promoPanel.AddComponent<Animator>().AddEvent("state", 2, "a_Hide");
        CrossPromoManager promo = promoPanel.AddComponent<CrossPromoManager>();
        // This address is the local PromoServer, which Commands.Start launches before the engine
        // builds the scene.
        promo.urlConfig = PromoServer.ConfigUrl;
        promo.plate = Make.Obj("Plate", promoPanel).AddComponent<Image>();
        // Both platform buttons lead to the same BT_Click handler.
        promo.ios = Make.Clickable("OpenIOS", promoPanel, promo.BT_Click);
        promo.android = Make.Clickable("Open", promoPanel, promo.BT_Click);
        Make.Clickable("Close", promoPanel, promo.BT_Close);
        // The panel goes to GameManager, not to MenuManager.
        gm.crossPromo = promoPanel;

        // Built last, the shutter is the canvas's last child, so it draws over every menu.
        GameObject shutterPanel = Make.Obj("Shutter", canvas);
        shutterPanel.AddComponent<CanvasGroup>();
        Shutter shutter = shutterPanel.AddComponent<Shutter>();
        shutter.bg = Make.Obj("Background", shutterPanel).AddComponent<Image>();
        // Commands prints its shutter message when a click fails while EngineHost.ScreenCovered is
        // true.
        shutter.bg.coversScreen = true;
        // Label returns the Text, but the logo field takes its GameObject.
        shutter.logo = Make.Label("Logo", shutterPanel).gameObject;
        shutter.textField = Make.Obj("TextField", shutterPanel);
        shutter.loading = Make.Obj("Loading", shutterPanel);
        mm.shutter = shutter;
    }

    /// <summary>A dialog's question, with its Close and Ok buttons.</summary>
    static Text Question(Menu dialog, UnityAction close, UnityAction ok)
    {
        // The children are created in the order Description, Close, Ok.
        Text question = Make.Label("Description", dialog.gameObject);
        Make.Clickable("Close", dialog.gameObject, close);
        Make.Clickable("Ok", dialog.gameObject, ok);
        return question;
    }

    static SoundButton SoundButton(GameObject parent)
    {
        GameObject go = Make.Obj("Sound", parent);
        SoundButton button = go.AddComponent<SoundButton>();
        // The Button sits on the same object, so clicks reach this SoundButton's BT_Click; only
        // the MusicOn icon starts active.
        go.AddComponent<Button>().onClick.AddListener(button.BT_Click);
        button.iconMusic = Make.Obj("MusicOn", go);
        button.iconSound = Make.Obj("MusicOff", go, false);
        button.iconMute = Make.Obj("AllOff", go, false);
        return button;
    }

    /// <summary>Five stage pages and the "coming soon" page on a strip, WW apart, with a toggle each.</summary>
    static StageMenu Stages(GameObject canvas)
    {
        StageMenu menu = Make.Menu<StageMenu>("StageMenu", canvas);
        menu.stageMenu = Make.Obj("Stages", menu.gameObject);
        // Six pages: i runs 0 to 5 and the stage number 1 to 6, and the last page is the
        // coming-soon one.
        for (int i = 0; i < 6; i++)
        {
            // Each lambda below needs its own copies of the loop values, because all of them share
            // one for-loop variable i and would see 6. The toggle takes the 0-based index, while
            // the page and shop buttons take the 1-based stage.
            int index = i, stage = i + 1;
            // Pages sit WW apart on the strip, so Stage3 (i = 2) is at x = 2 * WW.
            GameObject page = Make.At("Stage" + stage, menu.WW * i, 0f, menu.stageMenu);
            page.AddComponent<Image>();
            page.AddComponent<Button>().onClick.AddListener(() => menu.BT_Stage(stage));
            BStage b = page.AddComponent<BStage>();
            b.plateHeader = Make.Obj("PlateHeader", page);
            b.Header = Make.Label("Header", b.plateHeader);
            b.plateStars = Make.Obj("PlateStars", page);
            b.countOfStars = Make.Label("Stars", b.plateStars);
            b.iconOfStage = Make.Obj("Icon", page);
            // DisabledIcon and Comics start inactive; the other page children start active.
            b.disableIconOfStage = Make.Obj("DisabledIcon", page, false);
            b.locker = Make.Obj("Locker", page);
            b.lockerAni = Make.Obj("Shake", b.locker);
            b.lockerAni.AddComponent<Animator>();
            b.comingSoon = Make.Obj("ComingSoon", page);
            b.comingSoon.AddComponent<Text>();
            b.comics = Make.Obj("Comics", page, false);
            b.buttonShop = Make.Clickable("Shop", page, () => menu.BT_UnlockTale(stage));
            menu.stages.Add(page);
            // Toggles are children of the menu, not of the Stages strip that holds the pages.
            menu.toggles.Add(Make.Toggle("Toggle" + stage, menu.gameObject, () => menu.BT_Toggle(index)));
        }
        menu.leftButton = Make.Clickable("Left", menu.gameObject, menu.BT_Left);
        menu.rightButton = Make.Clickable("Right", menu.gameObject, menu.BT_Right);
        Make.Clickable("Store", menu.gameObject, menu.BT_Store);
        Make.Clickable("Home", menu.gameObject, menu.BT_Home);
        Make.Clickable("Facebook", menu.gameObject, menu.BT_Facebook);
        Make.Clickable("Twitter", menu.gameObject, menu.BT_Twitter);
        return menu;
    }

    /// <summary>A stage's 24 levels on two pages of 12; LevelsMenu numbers the buttons from their names.</summary>
    static LevelsMenu Levels(GameObject canvas, int stage)
    {
        LevelsMenu menu = Make.Menu<LevelsMenu>("Levels" + stage, canvas, "A_Hide");
        menu.stage = stage;
        // Twelve levels on each of the two pages make the stage's 24.
        menu.countOfLevels = 12;
        menu.levelsMenu = Make.Obj("Pages", menu.gameObject);
        for (int p = 0; p < 2; p++)
        {
            // The page index is copied so each toggle's lambda keeps its own page, 0 or 1.
            int index = p;
            // Page2 sits at x = WW, one strip width to the right of Page1.
            GameObject plate = Make.At("Page" + (p + 1), menu.WW * p, 0f, menu.levelsMenu);
            menu.levelPlates.Add(plate);
            for (int level = 1; level <= 12; level++)
            {
                // The names Level1 to Level12 repeat on both pages.
                GameObject go = Make.Obj("Level" + level, plate);
                Button click = go.AddComponent<Button>();
                LevelButton button = go.AddComponent<LevelButton>();
                // BT_StartLevel takes no argument; the level number is not passed here.
                click.onClick.AddListener(button.BT_StartLevel);
                button.plateStars = Make.Obj("PlateStars", go);
                button.star1 = Make.Obj("Star1", button.plateStars);
                button.star2 = Make.Obj("Star2", button.plateStars);
                button.star3 = Make.Obj("Star3", button.plateStars);
                // levelText holds the Number label's GameObject, not its Text.
                button.levelText = Make.Label("Number", go).gameObject;
                button.locker = Make.Obj("Locker", go);
            }
            menu.toggles.Add(Make.Toggle("Toggle" + (p + 1), menu.gameObject, () => menu.BT_Toggle(index)));
        }
        menu.leftButton = Make.Clickable("Left", menu.gameObject, menu.BT_Left);
        menu.rightButton = Make.Clickable("Right", menu.gameObject, menu.BT_Right);
        Make.Clickable("Back", menu.gameObject, menu.BT_Back);
        Make.Clickable("Shop", menu.gameObject, menu.BT_Shop);
        return menu;
    }
}
