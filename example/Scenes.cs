/*
 * Builds each scene's objects in code when the engine loads that scene. Register binds a builder
 * to every name in names. Each builder creates objects with New, which adds components by Type
 * through the generic AddComponent and appends each object to the objects list that Runner reads.
 * Most builders start with Root, which clears that list and creates the UI root; GameScene clears
 * the list itself and builds its world objects first. Builders set the scripts' reference fields
 * and wire button handlers directly, and Hide deactivates the objects a scene keeps hidden,
 * sometimes before their children are added.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of the engine's scene files: one builder a scene creates, in code, the objects
/// with the names, tags, components and links that the scripts look up, and leaves inactive what
/// the scene keeps hidden at first. No game logic lives here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Main checks the scene argument against this list, and Register binds a builder to each of
    /// the nine names.
    /// </summary>
    public static readonly string[] names =
    {
        "Scene1", "Loading", "GameScene", "Map", "Dress", "Skill", "Bonus", "MissionScene", "ShopScene"
    };

    /// <summary>
    /// The objects that the last build created, in order (for the screen print).
    /// </summary>
    public static readonly List<GameObject> objects = new List<GameObject>();

    /// <summary>
    /// GetMethod by name alone needs GameObject to declare a single public AddComponent. That
    /// method is generic, and New closes it once per component type.
    /// </summary>
    private static readonly MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent");

    /// <summary>
    /// Registers every builder with the engine. The host is a mobile device: MissionScene's back
    /// key (Escape) only acts on Android.
    /// </summary>
    public static void Register()
    {
        // Set before any builder runs, so every scene's scripts see Android as the platform from
        // the first frame on.
        Application.platform = RuntimePlatform.Android;
        Application.RegisterScene("Scene1", BuildScene1);
        Application.RegisterScene("Loading", BuildLoading);
        Application.RegisterScene("GameScene", BuildGameScene);
        Application.RegisterScene("Map", BuildMap);
        Application.RegisterScene("Dress", BuildDress);
        Application.RegisterScene("Skill", BuildSkill);
        Application.RegisterScene("Bonus", BuildBonus);
        Application.RegisterScene("MissionScene", BuildMissionScene);
        Application.RegisterScene("ShopScene", BuildShopScene);
    }

    #region Helpers

    private static GameObject New(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        foreach (Type type in components)
        {
            // The call passes no arguments, matching AddComponent<T>(). Components are added in
            // the order given, so With puts the widget type ahead of the extra scripts.
            addComponent.MakeGenericMethod(type).Invoke(go, null);
        }
        // Every object is appended, children and hidden ones included. The list therefore holds
        // the whole scene in creation order, which is the order Screen prints in.
        objects.Add(go);
        return go;
    }

    private static GameObject Root()
    {
        // Clearing drops the previous scene's objects from the list; this code does not destroy
        // them.
        objects.Clear();
        return New("UI Root", null, typeof(UIRoot));
    }

    private static GameObject Hide(GameObject go)
    {
        // Returns the object so calls can nest, as in Hide(Sprite(...).gameObject).
        go.active = false;
        return go;
    }

    private static Type[] With(Type first, Type[] more)
    {
        // With(typeof(UILabel), [typeof(Gold)]) gives [UILabel, Gold], so the widget is always the
        // first component added.
        Type[] all = new Type[more.Length + 1];
        all[0] = first;
        more.CopyTo(all, 1);
        return all;
    }

    private static UILabel Label(string name, GameObject parent, string text, params Type[] more)
    {
        UILabel label = New(name, parent, With(typeof(UILabel), more)).GetComponent<UILabel>();
        label.text = text;
        return label;
    }

    private static UISprite Sprite(string name, GameObject parent, string spriteName, params Type[] more)
    {
        UISprite sprite = New(name, parent, With(typeof(UISprite), more)).GetComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    private static UIButton Button(string name, GameObject parent, string spriteName, params Type[] more)
    {
        // A button is a sprite first: the object gets UISprite, then UIButton, then the extra
        // types. normalSprite starts equal to the sprite name, and Describe prints it as button=.
        UIButton button = Sprite(name, parent, spriteName, With(typeof(UIButton), more)).GetComponent<UIButton>();
        button.normalSprite = spriteName;
        return button;
    }

    /// <summary>
    /// Wires a touch on the button to the method, as NGUI's inspector does.
    /// </summary>
    private static UIButton On(UIButton button, MonoBehaviour target, string method)
    {
        // Each call appends a handler. Tap runs the first handler whose method name matches,
        // whichever target it belongs to.
        button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    /// <summary>
    /// A tab of a row: the toggles under one parent share a group. The start value is set before
    /// the handler (if any) is wired, so building does not call it.
    /// </summary>
    private static UIToggle Toggle(string name, GameObject parent, bool value, MonoBehaviour target, string method, bool passToggle)
    {
        UIToggle toggle = Sprite(name, parent, "tab", typeof(UIToggle)).GetComponent<UIToggle>();
        // Every toggle gets group 1. Each scene builds only one row of toggles, so that group is
        // the row.
        toggle.group = 1;
        toggle.value = value;
        if (target != null)
        {
            // With passToggle, the toggle's own object is the delegate's parameter, so one handler
            // can tell the tabs apart; Skill uses this, and Dress passes null.
            toggle.onChange.Add(new EventDelegate(target, method, passToggle ? toggle.gameObject : null));
        }
        return toggle;
    }

    private static void Money(GameObject parent)
    {
        // The two labels differ only by their names, "gold" and "diamond", and both start with
        // empty text.
        Label("gold", parent, "", typeof(Gold));
        Label("diamond", parent, "", typeof(Gold));
    }

    /// <summary>
    /// The "not enough money" prompt, hidden at first; its controller gets DismissGoToShop on no.
    /// </summary>
    private static GameObject ShopPrompt(string name, GameObject parent, GameObject controller, out UILabel text)
    {
        GameObject go = New(name, parent, typeof(GoToShop));
        GoToShop prompt = go.GetComponent<GoToShop>();
        // The controller is the UI root in Dress and null in GameScene and Skill.
        prompt.currentController = controller;
        text = Label(name + "Text", go, "Not enough cash. Get more?");
        On(Button("Yes", go, "button_yes"), prompt, "OnYesTouch");
        On(Button("No", go, "button_no"), prompt, "OnNoTouch");
        // The prompt is hidden only after its text and its Yes and No buttons are under it.
        return Hide(go);
    }

    #endregion

    #region Scenes

    private static void BuildScene1()
    {
        GameObject ui = Root();
        // The start scene holds only a Main0 object and the money labels.
        New("Main", ui, typeof(Main0));
        Money(ui);
    }

    private static void BuildLoading()
    {
        GameObject ui = Root();
        New("Loading", ui, typeof(Loading));
        Label("LoadingText", ui, "Loading...");
    }

    private static void BuildGameScene()
    {
        // Root is not used here, so the ring, light and camera come before the UI root in the list
        // and in the printout.
        objects.Clear();
        // The ring: a floor trigger tagged "plat" and ropes tagged "Wall" that sway when hit.
        New("Platform", null, typeof(Collider)).tag = "plat";
        for (int i = 1; i <= 4; i++)
        {
            // Four ropes, Rope1 to Rope4, each with a Collider and an Animation and all tagged
            // "Wall".
            New("Rope" + i, null, typeof(Collider), typeof(Animation)).tag = "Wall";
        }
        Light light = New("Directional Light", null, typeof(Light)).GetComponent<Light>();
        GameObject cameraObject = New("WrestingGameCamera", null, typeof(Camera), typeof(MCamera));
        cameraObject.tag = "MainCamera";

        // The bars come before GameUI: Anger's Start clears its bar before the match fills it.
        GameObject ui = New("UI Root", null, typeof(UIRoot));
        Blood heroBlood = BloodBar("HeroBlood", ui);
        Blood enermyBlood = BloodBar("EnermyBlood", ui);
        Anger heroAnger = Sprite("HeroAnger", ui, "anger", typeof(Anger)).GetComponent<Anger>();
        Anger enermyAnger = Sprite("EnermyAnger", ui, "anger", typeof(Anger)).GetComponent<Anger>();
        Miss miss = MissLabel(ui);

        Game game = New("GameUI", ui, typeof(Game)).GetComponent<Game>();
        // The blue duel sprite starts hidden and is held by Game.
        game.dualBlue = Hide(Sprite("GameDualBlue", ui, "dual_blue").gameObject);
        string[] helpTexts =
        {
            "Tap W to throw him",
            "Tap W to throw him again, then A to hit",
            "Tap A again while he reels",
            "Tap W to end the combo"
        };
        // There is one help panel per text, four in all, each hidden and holding its label.
        game.helps = new GameObject[helpTexts.Length];
        for (int i = 0; i < helpTexts.Length; i++)
        {
            game.helps[i] = Hide(New("Help" + i, ui));
            Label("HelpText" + i, game.helps[i], helpTexts[i]);
        }

        // The fighters: each holds its animated model "john1" (root bone, body parts, meshes).
        MCharacter hero = Fighter("Hero", "Player", -0.5f, game, heroBlood, heroAnger, typeof(Player), typeof(ButtonTrigger));
        MCharacter enermy = Fighter("Enermy", "Enermy", 0.5f, game, enermyBlood, enermyAnger, typeof(EnermySimple), typeof(AIPropertySystem));
        // The cast needs EnermySimple to be the MCharacter that Fighter found on the enemy object.
        EnermySimple simple = (EnermySimple)enermy;
        // A second model, "boss", under the enemy. animationBody and roots pair each model with
        // its own Bip01: john1 with rootTransform, and boss with its first child.
        GameObject boss = Model("boss", enermy);
        simple.animationBody = new GameObject[] { enermy.john1, boss };
        simple.roots = new Transform[] { enermy.rootTransform, boss.transform.GetChild(0) };
        // Each fighter points at the other; john2 is the opponent's model.
        hero.enermy = enermy.gameObject;
        hero.john2 = enermy.john1;
        hero.miss = miss;
        enermy.enermy = hero.gameObject;
        enermy.john2 = hero.john1;

        MCamera mCamera = cameraObject.GetComponent<MCamera>();
        mCamera.game = game;
        mCamera.playerTransform = hero.transform;
        mCamera.enermyTransform = enermy.transform;
        // Model adds "Bip01 Spine" and then "Bip01 Head" under Bip01, so child 1 is the head.
        mCamera.playerHead = hero.rootTransform.GetChild(1);
        mCamera.GameDualYellow = Hide(Sprite("GameDualYellow", ui, "dual_yellow").gameObject);
        mCamera.mLight = light;

        // The controls: joystick, attack buttons, the pin button and the tutorial hints.
        ButtonTrigger trigger = hero.GetComponent<ButtonTrigger>();
        trigger.game = game;
        trigger.enermy = enermy.gameObject;
        UISprite bigBg = Sprite("Joystick", ui, "button_out");
        bigBg.transform.position = new Vector3(-1f, -0.6f, 0);
        RedButton stick = Sprite("RedButton", bigBg.gameObject, "button_red", typeof(RedButton)).GetComponent<RedButton>();
        stick.bigBg = bigBg;
        stick.player = hero.gameObject;
        stick.characterController = hero;
        trigger.mRedButton = stick;
        trigger.wButton = Sprite("wButton", game.helps[0], "finger").gameObject;
        // The A hint goes under the help panel at the index game.p_help holds when this runs.
        trigger.aButton = Sprite("aButton", game.helps[game.p_help], "finger").gameObject;

        // Types 0 to 5 number the attack buttons. iconName pairs each button's normal icon with
        // its gray icon.
        AttackButton("Attack", ui, 0, "W", "W SHADOW", trigger, "OnAttackTouchDown");
        AttackButton("G1", ui, 1, "a2", "a1", trigger, "OnG1ButtonTouchDown");
        AttackButton("G2", ui, 2, "b2", "b1", trigger, "OnG2ButtonTouchDown");
        AttackButton("G3", ui, 3, "c2", "c1", trigger, "OnG3ButtonTouchDown");
        AttackButton("U", ui, 4, "u2", "u1", trigger, "OnUltimateStrokeButtonTouchDown");
        // The pin button starts hidden and is held by Game.
        game.yazhi = Hide(AttackButton("Yazhi", ui, 5, "yazhi", "yazhi", trigger, "OnYazhiTouch"));

        // The in-match shop: four props sharing one go-to-shop prompt, and the match bonus.
        UILabel promptText;
        // One prompt with a null controller is shared by all four props.
        GameObject prompt = ShopPrompt("GoToShop", ui, null, out promptText);
        for (int i = 0; i < 4; i++)
        {
            UIButton buy = Button("Prop" + i, ui, "cash", typeof(ShopInGameButton));
            ShopInGameButton item = buy.GetComponent<ShopInGameButton>();
            // The props are indexed 0 to 3. Each keeps its button, price label and video button,
            // all wired to the same item.
            item.index = i;
            item.goToShop = prompt;
            item.buyIcon = buy.GetComponent<UISprite>();
            item.button = On(buy, item, "OnBuyTouch");
            item.price = Label("Price" + i, buy.gameObject, "");
            item.videoButton = On(Button("Video" + i, buy.gameObject, "video"), item, "OnVedioButtonTouch");
        }
        // The match bonus label gets its reward icon as a separate sprite under the UI root.
        Label("Bonus", ui, "", typeof(Bonus)).GetComponent<Bonus>().rewardIcon = Sprite("BonusIcon", ui, "reward");
    }

    private static Blood BloodBar(string name, GameObject parent)
    {
        // Blood takes the second sprite under its parent as the bar.
        GameObject bar = New(name, parent);
        // The background must be built first so that the bar is the second sprite; swapping these
        // two lines would hand Blood the background.
        Sprite(name + "Bg", bar, "blood_bg");
        return Sprite(name + "Bar", bar, "blood", typeof(Blood)).GetComponent<Blood>();
    }

    private static Miss MissLabel(GameObject parent)
    {
        GameObject go = Label("Miss", parent, "", typeof(TweenAlpha), typeof(TweenPosition), typeof(Miss)).gameObject;
        Miss miss = go.GetComponent<Miss>();
        TweenAlpha alpha = go.GetComponent<TweenAlpha>();
        // The Miss label fades from 1 to 0 while rising from y 0.3 to 0.8. Both tweens start
        // disabled, and each calls Miss.OnFinish when it ends.
        alpha.from = 1f;
        alpha.to = 0f;
        TweenPosition position = go.GetComponent<TweenPosition>();
        position.from = new Vector3(0, 0.3f, 0);
        position.to = new Vector3(0, 0.8f, 0);
        foreach (UITweener tween in new UITweener[] { alpha, position })
        {
            tween.enabled = false;
            tween.onFinished.Add(new EventDelegate(miss, "OnFinish"));
        }
        return miss;
    }

    private static MCharacter Fighter(string name, string tag, float x, Game game, Blood blood, Anger anger, params Type[] components)
    {
        GameObject go = New(name, null, components);
        go.tag = tag;
        go.transform.position = new Vector3(x, 0, 0);
        // forward is (-x, 0, 0), so the hero at -0.5 faces +x and the enemy at 0.5 faces -x: each
        // faces the other.
        go.transform.forward = new Vector3(-x, 0, 0);
        MCharacter character = go.GetComponent<MCharacter>();
        character.game = game;
        character.bloodSprite = blood;
        character.angerSprite = anger;
        character.john1 = Model("john1", character);
        // Bip01 is the model's first child, so rootTransform is the root bone.
        character.rootTransform = character.john1.transform.GetChild(0);
        character.taozhuang = New("taozhuang", character.john1, typeof(SkinnedMeshRenderer)).transform;
        character.tattoo = New("tattoo", character.john1, typeof(SkinnedMeshRenderer)).transform;
        return character;
    }

    /// <summary>
    /// An animated model: its root bone stands at hip height and carries the body parts that feel
    /// the floor and the ropes.
    /// </summary>
    private static GameObject Model(string name, MCharacter character)
    {
        GameObject model = New(name, character.gameObject, typeof(Animation));
        GameObject root = New("Bip01", model);
        // The root bone is placed at local height 1.
        root.transform.localPosition = new Vector3(0, 1f, 0);
        foreach (string part in new string[] { "Bip01 Spine", "Bip01 Head" })
        {
            // Each body part reports to the character that owns the model, including the boss
            // model's parts.
            New(part, root, typeof(Collider), typeof(BodyTrigger)).GetComponent<BodyTrigger>().Controller = character;
        }
        return model;
    }

    private static GameObject AttackButton(string name, GameObject parent, int type, string icon, string grayIcon, ButtonTrigger trigger, string method)
    {
        UIButton button = On(Button(name, parent, icon, typeof(GameButton)), trigger, method);
        GameButton gameButton = button.GetComponent<GameButton>();
        gameButton.type = type;
        gameButton.iconName = new string[] { icon, grayIcon };
        // The touch highlight starts hidden under its button.
        gameButton.currentToTouchIcon = Hide(Sprite(name + "Touch", button.gameObject, "touch").gameObject);
        return button.gameObject;
    }

    private static void BuildMap()
    {
        GameObject ui = Root();
        Map map = New("Map", ui, typeof(Map)).GetComponent<Map>();
        // Map gets every widget it changes as a field; the arrows and icons call its methods on a
        // touch.
        map.mTexture = New("MapTexture", ui, typeof(UITexture)).GetComponent<UITexture>();
        map.sceneTitle = Sprite("SceneTitle", ui, "");
        map.bossIcon = Sprite("BossIcon", ui, "");
        map.lockOb = New("Lock", ui);
        map.lockWord = Label("LockWord", map.lockOb, "");
        On(Button("Next", ui, "right_arrow"), map, "NextScene");
        On(Button("Last", ui, "left_arrow"), map, "LastScene");
        map.leagueButton = On(Button("LeagueIcon", ui, "career"), map, "OnLeagueIconTouch");
        map.leagueIcon = map.leagueButton.GetComponent<UISprite>();
        map.league = map.leagueButton.gameObject;
        map.cageButton = On(Button("CageIcon", ui, "longdou_gray"), map, "OnCageIconTouch");
        map.cageIcon = map.cageButton.GetComponent<UISprite>();
        map.cage = map.cageButton.gameObject;

        map.info = New("Info", ui);
        GameObject league = New("LeagueInfo", map.info);
        map.leagueInfo = new GameObject[] { league };
        // Six league buttons hold levels 1 to 6. The three cage buttons hold indexes 1 to 3 and
        // share the CageName label.
        map.leagueLevelButtons = new LevelButton[6];
        for (int i = 0; i < 6; i++)
        {
            UIButton button = Button("Level" + (i + 1), league, "button1", typeof(LevelButton));
            map.leagueLevelButtons[i] = button.GetComponent<LevelButton>();
            map.leagueLevelButtons[i].level = i + 1;
            On(button, map.leagueLevelButtons[i], "MyOnTouch");
        }
        GameObject cage = New("CageInfo", map.info);
        map.cageInfo = new GameObject[] { cage };
        UILabel cageName = Label("CageName", cage, "");
        map.cageLevelButtons = new CageButton[3];
        for (int i = 0; i < 3; i++)
        {
            UIButton button = Button("Cage" + (i + 1), cage, "button1", typeof(CageButton));
            CageButton cageButton = button.GetComponent<CageButton>();
            cageButton.index = i + 1;
            cageButton.uiName = cageName;
            cageButton.unSelectButtonName = "button1";
            cageButton.selectButtonName = "button2";
            map.cageLevelButtons[i] = cageButton;
            On(button, cageButton, "OnMyTouch");
        }
        Cost cost = New("Cost", map.info, typeof(Cost)).GetComponent<Cost>();
        cost.MoneyCostIcon = Sprite("MoneyCostIcon", cost.gameObject, "reward");
        cost.moneyCostNumber = Label("MoneyCost", cost.gameObject, "");
        cost.energyCostNumber = Label("EnergyCost", cost.gameObject, "", typeof(EnergyCostNumber));
        Label("Bonus", map.info, "", typeof(Bonus)).GetComponent<Bonus>().rewardIcon = Sprite("BonusIcon", map.info, "reward");

        // The tier dots sit in a grid that follows the screen's width (placed for 800x480).
        GameObject dots = New("Dots", ui, typeof(UIGrid), typeof(AdjustPositionX));
        // The dot grid is placed at (-250, -200) for 800x480. AdjustPositionX adapts it to other
        // sizes, and Runner prints the result as x= and cell=.
        dots.transform.localPosition = new Vector3(-250, -200, 0);
        for (int i = 1; i <= 6; i++)
        {
            Sprite("Dot" + i, dots, "gray_dot", typeof(Dot)).GetComponent<Dot>().index = i;
        }

        // The cage help starts hidden, with a close button under it.
        map.help = Hide(New("CageHelp", ui));
        Label("CageHelpText", map.help, "Cage matches are open: win them for tattoos");
        On(Button("CloseHelp", map.help, "close"), map, "CloseHelp");
        Money(ui);
    }

    private static void BuildDress()
    {
        GameObject ui = Root();
        // Dress sits on the UI root itself, which is why its shop prompt gets ui as the
        // controller.
        Dress dress = ui.AddComponent<Dress>();
        // This is the scene's tagged main camera, kept apart from the viewport camera below.
        New("Camera", ui, typeof(Camera)).tag = "MainCamera";

        // The model, seen through its own camera in a viewport of the screen.
        GameObject person = New("Person", null);
        dress.player = person.transform;
        dress.root = New("Bip01", person).transform;
        dress.taozhuang = New("taozhuang", person, typeof(SkinnedMeshRenderer));
        dress.tato = New("tato", person, typeof(SkinnedMeshRenderer));
        dress.belts = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            dress.belts[i] = New("BeltMesh" + (i + 1), person);
        }
        // The person camera's viewport spans from TopLeft at (-0.5, 0.5) to BottomRight at (0.5,
        // -0.5) in world units.
        UIViewport viewport = New("PersonCamera", null, typeof(Camera), typeof(UIViewport), typeof(PersonCamera)).GetComponent<UIViewport>();
        viewport.topLeft = New("TopLeft", ui).transform;
        viewport.topLeft.position = new Vector3(-0.5f, 0.5f, 0);
        viewport.bottomRight = New("BottomRight", ui).transform;
        viewport.bottomRight.position = new Vector3(0.5f, -0.5f, 0);

        GameObject tabs = New("Tabs", ui);
        string[] tabNames = { "SuitTab", "BeltTab", "TattooTab" };
        dress.typeToggles = new UIToggle[3];
        dress.news = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Only SuitTab, at index 0, starts on. The handler is wired with no parameter.
            dress.typeToggles[i] = Toggle(tabNames[i], tabs, i == 0, dress, "OnTypeTouch", false);
            dress.news[i] = Hide(Sprite(tabNames[i] + "New", dress.typeToggles[i].gameObject, "new").gameObject);
        }
        dress.damage = Sprite("Damage", ui, "bar");
        dress.blood = Sprite("Blood", ui, "bar");
        dress.defence = Sprite("Defence", ui, "bar");

        // One button an equipment status: locked, for sale, owned, equipped.
        UIButton buy = On(Button("Buy", ui, "button1"), dress, "Buy");
        // All four status objects start hidden. Index 1 is the Buy button, which also holds the
        // price label and icon.
        dress.buyButtons = new GameObject[]
        {
            Hide(Sprite("Locked", ui, "lock").gameObject),
            Hide(buy.gameObject),
            Hide(On(Button("Equip", ui, "button1"), dress, "Equip").gameObject),
            Hide(Button("Equipped", ui, "button2").gameObject)
        };
        dress.price = Label("Price", buy.gameObject, "");
        dress.priceIcon = Sprite("PriceIcon", buy.gameObject, "reward");

        GameObject suits = New("Suits", ui);
        for (int i = 1; i <= 12; i++)
        {
            // The cast holds because DressButton adds the type it is given.
            SuitButton suit = (SuitButton)DressButton("Suit" + i, suits, i, typeof(SuitButton));
            suit.equipIcon = Sprite("Icon", suit.gameObject, "");
            suit.nameLabel = Label("Name", suit.gameObject, "");
            suit.moneyIcon = Sprite("MoneyIcon", suit.gameObject, "reward").gameObject;
            suit.moneyLabel = Label("Money", suit.gameObject, "");
            suit.desLabel = Label("Des", suit.gameObject, "");
        }
        GameObject belts = New("Belts", ui);
        for (int i = 1; i <= 6; i++)
        {
            // BeltButton takes the first label under it as its info.
            BeltButton belt = (BeltButton)DressButton("Belt" + i, belts, i, typeof(BeltButton));
            // Belts 1 to 6 read belt_names at 0 to 5. Tattoo 0 is "Skin", and tattoos 1 to 6 read
            // tattoo_names at 0 to 5.
            belt.suitInfo = Label("Info", belt.gameObject, taltanor.TAG.belt_names[i - 1]);
        }
        GameObject tattoos = New("Tattoos", ui);
        for (int i = 0; i <= 6; i++)
        {
            TattooButton tattoo = (TattooButton)DressButton("Tattoo" + i, tattoos, i, typeof(TattooButton));
            tattoo.suitInfo = Label("Info", tattoo.gameObject, i == 0 ? "Skin" : taltanor.TAG.tattoo_names[i - 1]);
            tattoo.moneyIcon = Sprite("MoneyIcon", tattoo.gameObject, "zuanshi").gameObject;
            tattoo.moneyLabel = Label("Money", tattoo.gameObject, "");
        }

        // The prompt's text label is stored straight into dress.moreCashDes through the out
        // parameter.
        dress.askGoToShop = ShopPrompt("GoToShop", ui, ui, out dress.moreCashDes);
        Money(ui);
    }

    /// <summary>
    /// A suit, belt or tattoo button: its own sprite is the selection, with the equipped mark; a
    /// touch calls OnTouch.
    /// </summary>
    private static DressBaseButton DressButton(string name, GameObject parent, int index, Type type)
    {
        // The sprite name starts empty; the button's own sprite becomes selectBg.
        UIButton button = Button(name, parent, "", type);
        DressBaseButton item = button.GetComponent<DressBaseButton>();
        item.index = index;
        item.selectBg = button.GetComponent<UISprite>();
        item.equippedIcon = Sprite("EquippedIcon", button.gameObject, "");
        On(button, item, "OnTouch");
        return item;
    }

    private static void BuildSkill()
    {
        GameObject ui = Root();
        RightInfo info = New("RightInfo", ui, typeof(RightInfo)).GetComponent<RightInfo>();
        GameObject panel = info.gameObject;
        // The preview models are built outside the UI root, each with only an Animation.
        info.player = New("PreviewPlayer", null, typeof(Animation)).GetComponent<Animation>();
        info.enermy = New("PreviewEnermy", null, typeof(Animation)).GetComponent<Animation>();
        info.power = Sprite("Power", panel, "bar");
        info.cost = Sprite("Cost", panel, "bar");
        info.stars = new GameObject[3];
        info.buttonTypeIcons = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            info.stars[i] = Sprite("Star" + (i + 1), panel, "star").gameObject;
            info.buttonTypeIcons[i] = Sprite("Step" + (i + 1), panel, "");
        }
        info.arrow = new UISprite[] { Sprite("Arrow1", panel, ""), Sprite("Arrow2", panel, "") };
        info.buySkillWord = Label("BuySkillWord", panel, "");
        info.upgradeButton = On(Button("Upgrade", panel, "skill_buy_bg"), info, "OnBuyTouch");
        info.buttonWord = Label("UpgradeWord", info.upgradeButton.gameObject, "");
        info.price = Label("Price", info.upgradeButton.gameObject, "");
        // The upgrade light is its own sprite with a sprite animation, under the upgrade button.
        info.ligthAnimation = New("UpgradeLight", info.upgradeButton.gameObject, typeof(UISprite), typeof(UISpriteAnimation)).GetComponent<UISpriteAnimation>();
        info.equipButton = On(Button("Equip", panel, "skill_buy_bg"), info, "EquipTouch");
        info.equipLabel = Label("EquipWord", info.equipButton.gameObject, "Equip");
        On(Button("CloseInfo", panel, "close"), info, "CloseInfo");

        info.askForUnlock = Hide(New("AskForUnlock", ui));
        info.diamondPrice = Label("DiamondPrice", info.askForUnlock, "");
        On(Button("Unlock", info.askForUnlock, "button1"), info, "OnBuySkillTouch");
        On(Button("CloseUnlock", info.askForUnlock, "close"), info, "CloseUnlockFrame");
        // The prompt's text label goes straight into info.forMaorCashLabel.
        info.forMoreCash = ShopPrompt("ForMoreCash", ui, null, out info.forMaorCashLabel);

        // The tab row (G1, G2, G3, U), each tab with its "new" badge, and the four skills of a tab.
        SkillTypeButton types = New("SkillType", ui, typeof(SkillTypeButton)).GetComponent<SkillTypeButton>();
        string[] tabNames = { "ATab", "BTab", "CTab", "UTab" };
        string[] handlers = { "OnATouch", "OnBTouch", "OnCTouch", "OnUTouch" };
        for (int i = 0; i < 4; i++)
        {
            // Here passToggle is true, so each tab handler receives its toggle's object. ATab
            // starts on.
            UIToggle tab = Toggle(tabNames[i], types.gameObject, i == 0, types, handlers[i], true);
            // Each tab's "new" badge is numbered 1 to 4, in tab order.
            Sprite("New" + (i + 1), tab.gameObject, "new", typeof(SkillNew)).GetComponent<SkillNew>().index = i + 1;
        }
        types.skillButtons = new SkillButton[4];
        for (int i = 0; i < 4; i++)
        {
            string name = "Skill" + (i + 1);
            UIButton button = Button(name, ui, "unselected", typeof(SkillButton));
            SkillButton skill = button.GetComponent<SkillButton>();
            // Skills are numbered 1 to 4. Each one points at the shared RightInfo panel and keeps
            // its own icon, bars, name and three stars.
            skill.index = i + 1;
            skill.rightInfo = info;
            skill.icon = Sprite(name + "Icon", button.gameObject, "");
            skill.power = Sprite(name + "Power", button.gameObject, "bar");
            skill.cost = Sprite(name + "Cost", button.gameObject, "bar");
            skill.skillName = Label(name + "Name", button.gameObject, "");
            skill.stars = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                skill.stars[j] = Sprite(name + "Star" + (j + 1), button.gameObject, "star").gameObject;
            }
            types.skillButtons[i] = skill;
            On(button, skill, "OnSkillButtonTouch");
        }
        Money(ui);
    }

    private static void BuildBonus()
    {
        GameObject ui = Root();
        GameObject days = New("Days", ui, typeof(UIGrid));
        // Seven day buttons are indexed 0 to 6 and labelled "Day 1" to "Day 7".
        for (int i = 0; i < 7; i++)
        {
            string name = "Day" + (i + 1);
            UIButton button = Button(name, days, "bonus_bg", typeof(BonusItem));
            BonusItem item = button.GetComponent<BonusItem>();
            item.index = i;
            item.show = Sprite(name + "State", button.gameObject, "");
            Label(name + "Text", button.gameObject, "Day " + (i + 1));
            On(button, item, "OnGetBouns");
        }
        Money(ui);
    }

    private static void BuildMissionScene()
    {
        GameObject ui = Root();
        New("MissionScene", ui, typeof(MissionScene));
        GameObject grid = New("Missions", ui, typeof(UIGrid));
        for (int i = 1; i <= 4; i++)
        {
            // MissionItem reads its number from the name "1".."4" (and renames the object).
            GameObject go = New("" + i, grid, typeof(MissionItem));
            MissionItem item = go.GetComponent<MissionItem>();
            item.NameLabel = Label("Name" + i, go, "");
            item.DescriptionLabel = Label("Description" + i, go, "");
            item.process = Sprite("Process" + i, go, "process");
            item.Cash = Label("Cash" + i, go, "");
            item.getButton = On(Button("Get" + i, go, "CLAIM"), item, "GetMisstion");
            item.getSprite = item.getButton.GetComponent<UISprite>();
        }
        Money(ui);
    }

    private static void BuildShopScene()
    {
        GameObject ui = Root();
        Shop shop = New("Shop", ui, typeof(Shop)).GetComponent<Shop>();
        // The two tabs, unchecked until the shop opens on one; purchases are billing, not rebuilt.
        GameObject tabs = New("Tabs", ui);
        // Both tabs start off and have no handler wired.
        shop.cashToggle = Toggle("CashTab", tabs, false, null, null, false);
        shop.diamondToggle = Toggle("DiamondTab", tabs, false, null, null, false);
        Money(ui);
    }

    #endregion
}
