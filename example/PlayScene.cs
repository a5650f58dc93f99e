// PlayScene, built in code with what its scripts look up: the board (Bejeweled, ButtonCtrl), the HUD
// (MenuSystem), the buttons, the sounds, and every prefab the round instantiates.
using UnityEngine;

public static partial class Host
{
    static void BuildPlayScene()
    {
        // The camera is centred on (14, -14), where the dialogs of PlayDialogs (TargetDone,
        // GameOver, AddTime and Result) are also placed.
        GameObject camera = Obj("Main Camera", null, 14, -14, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 20;
        Obj("Directional light", null).AddComponent<Light>();
        Obj("UIManager", null).AddComponent<UIManager>();

        GameObject sound = Obj("Sound", null);
        // All ten sound sources are children of one "Sound" object.
        foreach (string s in new[] { "Sound41", "Sound42", "Sound43", "Sound06", "Sound07", "Sound16", "Sound17", "Sound18", "Sound19", "Sound20" })
            Sound(Obj(s, sound));

        // The HUD is built first so that its root can be handed to Bejeweled.MenuSystem.
        GameObject menu = BuildGameUI();

        GameObject board = Obj("BlackGroud", null);
        Bejeweled game = board.AddComponent<Bejeweled>();
        // ButtonCtrl shares the board object with Bejeweled, and every button below names one of
        // its methods.
        ButtonCtrl buttons = board.AddComponent<ButtonCtrl>();
        game.MenuSystem = menu;

        GameObject shuffle = Quad("Shuffle", null, -12, -4);
        GameObject cleanGem = Quad("CleanGem", null, -12, -9);
        Button(Quad("Pause", null, -12, 1), buttons, "Pause");
        Button(Quad("Hint", null, -12, -14), buttons, "SetHint");
        Button(shuffle, buttons, "Shuffle");
        Button(cleanGem, buttons, "Bomber");
        game.ShuffleButton = shuffle;
        game.CleanGemButton = cleanGem;
        // GameObject.Find looks objects up by name. At this point the only Pause and Hint objects
        // are the buttons above. BuildBoardPrefabs, which runs later, creates another object named
        // Hint. AllButton ends up with seven entries: the four board buttons, then the three item
        // buttons.
        buttons.AllButton = new[] { GameObject.Find("Pause"), GameObject.Find("Hint"), shuffle, cleanGem,
            ItemButton("MagicalJewel", -19, buttons, "Magical"), ItemButton("JumpExchange", -24, buttons, "JumpChangeSingleMove"),
            ItemButton("Detonator", -29, buttons, "Detonator") };

        // Index 0 is the normal music and index 1 the boss music.
        buttons.MusicPrefab = new[] { Music("NormalBackground"), Music("BossBackground") };
        buttons.BoomPrefab1 = Explosion("Boom1", 0);
        buttons.DialogPausePrefab = new[] { PauseDialog(0), PauseDialog(1) };

        // Both builders fill further prefab fields of the same Bejeweled.
        BuildBoardPrefabs(game);
        BuildResultPrefabs(game);
    }

    static GameObject BuildGameUI()
    {
        GameObject menu = Obj("MenuSystem", null);
        // GameUI and MenuGB each get their own AnimationControl under the MenuSystem root, which
        // is the object returned.
        GameObject ui = Obj("GameUI", menu);
        ui.AddComponent<AnimationControl>();
        Obj("MenuGB", menu).AddComponent<AnimationControl>();

        Quad("Line", ui, 14, 3).AddComponent<LineCtrl>().TextureArray = Textures("Line.TextureArray", 7);
        Quad("SpiralLeft", ui, -4.8f, -10).AddComponent<GameUISpiralCtrl>().TextureArray = Textures("SpiralLeft.TextureArray", 2);
        Quad("SpiralRight", ui, 32.5f, -10).AddComponent<GameUISpiralCtrl>().TextureArray = Textures("SpiralRight.TextureArray", 2);
        foreach (string side in new[] { "DepthLeft", "DepthRight" })
        {
            // DepthLeft sits at -5 and DepthRight at 34. Each holds Score_0 to Score_2 at 0, 1 and
            // 2 along x.
            GameObject depth = Obj(side, ui, side == "DepthLeft" ? -5 : 34, -24);
            for (int i = 0; i < 3; i++) Quad("Score_" + i, depth, i, 0);
        }
        Quad("Battery", ui, -5, -2).AddComponent<Battery>().Image = Textures("Battery.Image", 3);
        GameObject time = Obj("Time", ui, 34, -2);
        time.AddComponent<DigitTimeControl>().Image = Textures("Time.Image", 10);
        foreach (string digit in new[] { "Minut0", "Second1", "Second2" }) Quad(digit, time);
        // TimebarControl.SetTimePercent picks (int)(Min(Percent, 1) * (Image.Length - 1)), clamped
        // at 0 below. With these 11 textures, Percent 0.55 gives (int)5.5 = 5, so Image[5]; 1 or
        // more gives Image[10]; a negative Percent gives Image[0].
        Quad("Timebar", ui, 34, -4).AddComponent<TimebarControl>().Image = Textures("Timebar.Image", 11);

        GameObject face = Quad("Expression", ui, 40, -10);
        Expression expression = face.AddComponent<Expression>();
        expression.expression = Textures("Expression.expression", 18);
        // The two speech-bubble quads are passed as the last argument false, and Expression keeps
        // them as DialogPrefab.
        expression.DialogPrefab = new[] { Quad("Dialog", face, 0, 3, 0, false), Quad("DialogArrow", face, 0, 2, 0, false) };
        Text("Word", face, 0, 3);
        return menu;
    }

    // an item button ("Btn_bg" beside it) that UpdateButton hides when its PlayerPrefs count is 0
    static GameObject ItemButton(string key, float y, ButtonCtrl buttons, string method)
    {
        // The holders are stacked 5 apart at x = 40: MagicalJewel at -19, JumpExchange at -24 and
        // Detonator at -29.
        GameObject item = Obj("Item" + key, null, 40, y);
        Quad("Btn_bg", item);
        // The button is named by its key, so UpdateButton's key and the button's name are the same
        // string.
        GameObject button = Quad(key, item);
        Button(button, buttons, method);
        button.AddComponent<UpdateButton>().key = key;
        return button;
    }

    static GameObject Music(string name)
    {
        GameObject go = Obj(name, null);
        Sound(go, true, true);
        return Prefab(go);
    }

    // an effect that plays once and ends by its ExplodeCtrl type (1 fire, 2 thunder, 3 super energy,
    // 4 super star, 5 clear all, 7 the clear-gem bomb)
    static GameObject Explosion(string name, int type, float lifeTime = 1f)
    {
        GameObject go = Obj(name, null);
        // The frames key is built from the name. For example, Explosion("Boom1", 0) reads
        // "Boom1.frames". lifeTime stays 1 unless it is passed, as 0.5 is for ShapedClear.
        ExplodeCtrl e = go.AddComponent<ExplodeCtrl>();
        e.type = type;
        e.lifeTime = lifeTime;
        e.frames = Textures(name + ".frames", 4);
        Sound(go);
        Quad("PlayPicture", go);
        return Prefab(go);
    }

    // the looping look of a special gem, parented to it
    static GameObject GemLook(string name)
    {
        // Like Explosion, but with a DiamondEffectCtrl, a child named "Picture" instead of
        // "PlayPicture", and no type or lifeTime.
        GameObject go = Obj(name, null);
        go.AddComponent<DiamondEffectCtrl>().frames = Textures(name + ".frames", 4);
        Sound(go);
        Quad("Picture", go);
        return Prefab(go);
    }

    static void BuildBoardPrefabs(Bejeweled game)
    {
        // One gem object carries the Diamond part and three Soil layers, plus Rare and Hide, which
        // are built with the last argument false.
        GameObject gem = Obj("DiamondAndSoil", null);
        gem.AddComponent<DiamondAndSoilCtrl>().TextureArray = Textures("TextureArray", 61);
        gem.AddComponent<bejeweled_attribute>();
        gem.AddComponent<BigCtrl>();
        foreach (string part in new[] { "Diamond", "Soil1", "Soil2", "Soil3" }) Quad(part, gem);
        Quad("Rare", gem, 0, 0, 0, false);
        Quad("Hide", gem, 0, 0, 0, false);
        game.DiamondAndSoilPrefab = Prefab(gem);

        GameObject hint = Quad("Hint", null);
        hint.AddComponent<WaveCtrl>();
        Sound(hint);
        game.HintPrefab = Prefab(hint);

        GameObject mouse = Obj("Mouse", null);
        mouse.AddComponent<MouseCtrl>().frames = Textures("Mouse.frames", 4);
        Sound(mouse);
        Quad("Picture", mouse);
        game.MousePrefab = Prefab(mouse);

        GameObject spiral = Quad("Spiral", null);
        spiral.AddComponent<SpiralCtrl>();
        game.SpiralPrefab = Prefab(spiral);
        // SpiralSmog is built once, and the same prefab is given to LittleTimeCtrl below.
        game.SpiralSmogPrefab = Explosion("SpiralSmog", 0);
        game.FallSoilBossPrefab = Explosion("FallSoilBoss", 0);

        GameObject little = Obj("LittleTime", null);
        LittleTimeCtrl lt = little.AddComponent<LittleTimeCtrl>();
        lt.frames = Textures("LittleTime.frames", 4);
        lt.SpiralSmogPrefab = game.SpiralSmogPrefab;
        Quad("Picture", little);
        game.LittleTimePrefab = Prefab(little);

        GameObject help = Obj("StartHelp", null);
        StartHelpCtrl shc = help.AddComponent<StartHelpCtrl>();
        shc.TextureArray = Textures("StartHelp.TextureArray", 14);
        foreach (string part in new[] { "StartLeft", "StartRight", "StartBlack" }) Quad(part, help);
        // Only StartOK1 is a button, naming StartHelpCtrl.StartOK. StartOK2 has the same place but
        // no button.
        Button(Quad("StartOK1", help, 8, -10, -1, false), shc, "StartOK");
        Quad("StartOK2", help, 8, -10, -1, false);
        game.StartHelpPrefab = Prefab(help);

        GameObject target = Obj("TargetReach", null);
        TargetReachCtrl trc = target.AddComponent<TargetReachCtrl>();
        trc.frames = Textures("TargetReach.frames", 4);
        trc.TextureArray = Textures("TargetReach.TextureArray", 24);
        GameObject reach = Obj("TargetReach", target);
        foreach (string part in new[] { "target_reach_bg_b", "target_reach_bg_a", "target", "reach", "M", "Number1", "Number2", "Number3" })
            Quad(part, reach);
        // ReadyGo is nested under StartBlackGroud, which is under the TargetReach root.
        Quad("ReadyGo", Quad("StartBlackGroud", target));
        GameObject startText = Obj("StartText", target);
        Quad("BlackGroud", startText);
        Text("Text", startText);
        game.TargetReachPrefab = Prefab(target);

        GameObject boss = Obj("BossStart", null);
        boss.AddComponent<BossStartCtrl>().TextureArray = Textures("BossStart.TextureArray", 3);
        Quad("Start", boss);
        Quad("StartBlackGroud", boss);
        Clip(boss, "KillMe", 3f);
        game.BossStartPrefab = Prefab(boss);

        GameObject dust = Obj("Dust", null);
        dust.AddComponent<DustCtrl>().TextureArray = Textures("Dust.TextureArray", 28);
        foreach (string part in new[] { "Dust", "Edge1", "Edge2", "Edge3", "Edge4" }) Quad(part, dust);
        game.DustPrefab = Prefab(dust);

        GameObject relic = Obj("Relic", null);
        relic.AddComponent<RelicCtrl>().TextureArray = Textures("Relic.TextureArray", 21);
        Quad("Relic", relic);
        game.RelicPrefab = Prefab(relic);

        GameObject mark = Obj("ChallengeScore", null);
        mark.AddComponent<ChallengeScoreCtrl>().TextureArray = Textures("ChallengeScore.TextureArray", 10);
        Text("Score", mark);
        Clip(mark, "KillMe", 1f);
        game.ChallengeSorcePrefab = Prefab(mark);

        GameObject sound03 = Obj("Sound03", null);
        Sound(sound03, true);
        game.Sound03Prefab = Prefab(sound03);

        // Each gem array keeps a fixed slot order. Here [0] is the look, [1] the glow and [2] the
        // type 1 explosion.
        game.FlamegemExplodePrefab = new[] { GemLook("FlameLook"), GemLook("FlameGlow"), Explosion("FlameExplode", 1) };
        // [0] is the look, [1] and [2] are the line and column (type 2), and [3] is the type 5
        // clear-all.
        game.CrossgemExplodePrefab = new[] { GemLook("CrossLook"), Explosion("CrossLine", 2), Explosion("CrossColumn", 2), Explosion("ClearAllCell", 5) };
        game.ShapedstonesExplodePrefab = new[] { GemLook("ShapedLook"), Explosion("ShapedClear", 0, 0.5f),
            null /* [2] is used by no script */, Explosion("ShapedBeam", 3), Explosion("ClearAllLine", 0) };
        // [0] is the look, [1] the line and [2] the column, both type 4.
        game.CataclysmgemExplodePrefab = new[] { GemLook("CataclysmLook"), Explosion("CataclysmLine", 4), Explosion("CataclysmColumn", 4) };
        game.ToaskPrefab = new[] { Explosion("ToaskBeam", 0), Explosion("ToaskGlow", 0) };

        GameObject bomb = Obj("Bomb", null);
        BombCtrl2 bc = bomb.AddComponent<BombCtrl2>();
        bc.frames = Textures("Bomb.frames", 4);
        // The type 7 effect is held by BombCtrl2 rather than by Bejeweled. BoomPrefab gets the
        // plain Boom at [0] and the bomb at [1].
        bc.BoomGamePrefab3 = Explosion("BoomGame3", 7);
        Quad("Picture", bomb);
        game.BoomPrefab = new[] { Explosion("Boom", 0), Prefab(bomb) };

        // One Coin prefab is shared by all four RareCtrl components, Rare0 to Rare3.
        GameObject coin = Explosion("Coin", 0);
        game.RarePrefab = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject rare = Obj("Rare" + i, null);
            rare.AddComponent<RareFly>();
            RareCtrl rc = rare.AddComponent<RareCtrl>();
            rc.CoinPrefab = coin;
            Sound(rare);
            Quad("Picture", rare);
            game.RarePrefab[i] = Prefab(rare);
        }
    }
}
