// The other screens: GUI_1 (title), levelSelect, Reward (medals), Collection and Help.
using UnityEngine;

public static partial class Host
{
    /// <summary>
    /// Returns the camera so that callers can add to it: the levelSelect scene adds a Skybox and
    /// updatebackgroud to it.
    /// </summary>
    static GameObject MenuCamera(float size)
    {
        GameObject camera = Obj("Main Camera", null, 0, 0, -10);
        // Unity's Camera.main finds the camera by the MainCamera tag, so without this tag
        // Camera.main gives null in every script that uses it.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = size;
        return camera;
    }

    // the loading curtain of each language, closing on the scene (null: set by the script that opens it)
    static GameObject[] Curtains(string scene)
    {
        // Index i is the language index, as in "Loading" + i. For example, Curtains("Help") gives
        // Loading0 and Loading1, both with SceneName "Help". When either one finishes with a Step
        // above 0, Ganeral_Event.AnimationFinish loads Help.
        var curtains = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            curtains[i] = LoadingPrefab<Ganeral_Event>("Loading" + i);
            curtains[i].GetComponent<Ganeral_Event>().SceneName = scene;
        }
        return curtains;
    }

    // Adaptive sets the camera to 2.4 (Screen.height / 200): the screen is 8.5 x 4.8 units here
    static void BuildTitle()
    {
        MenuCamera(5);
        Quad("Background", null, 0, 0, 5).AddComponent<Adaptive>();
        GameObject ui = Obj("UIManager", null);
        ui.AddComponent<UIManager>(); // first: it starts (UIManager.instance) before MainLanguage disables it
        MainLanguage main = ui.AddComponent<MainLanguage>();
        // MainLanguage.myObject is indexed by language. It gets two separate TitleMenu prefabs,
        // and each builds its own three buttons and their curtains.
        main.myObject = new[] { TitleMenu(0), TitleMenu(1) };
        // If one of these finishes with a Step of 0 or less, Ganeral_Event.AnimationFinish enables
        // UIManager.instance again and destroys the curtain. This undoes MainLanguage disabling
        // the UIManager added above.
        main.UnLoading = new[] { LoadingPrefab<Ganeral_Event>("UnLoading0", -1), LoadingPrefab<Ganeral_Event>("UnLoading1", -1) };
        Obj("Language", null).AddComponent<Language>();

        GameObject music = Obj("MenuMusic", null);
        Sound(music, false, true);
        music.AddComponent<SetMenuMusic>();

        GameObject back = Quad("Return", null, 3.5f, -2);
        Button(back, back.AddComponent<returnmain>(), "ReturnMainMenu", 0.8f);
        GameObject ok = Quad("OK", null, 2.5f, -2);
        Button(ok, ok.AddComponent<GameVoer_main>(), "OK", 0.8f);

        GameObject rate = Obj("Evaluation", null, 1.5f, 0.5f, -3);
        // The three rate buttons below all name methods on this one Evaluation, so it answers for
        // the dialog's buttons.
        Evaluation evaluation = rate.AddComponent<Evaluation>();
        GameObject dialog = Quad("RateDialog", rate);
        // ObjectMove's AutoDestroy is left false, so its LateUpdate never destroys the dialog once
        // it has arrived.
        dialog.AddComponent<ObjectMove>();
        Button(Quad("RateNow", dialog, -1, -0.8f, -1), evaluation, "RateNow", 0.8f);
        Button(Quad("RateNext", dialog, 0, -0.8f, -1), evaluation, "RateNext", 0.8f);
        Button(Quad("RateNo", dialog, 1, -0.8f, -1), evaluation, "RateNo", 0.8f);

        GameObject capture = Obj("CaptureScreen", null, 0, 0, 4);
        capture.AddComponent<CaptureScreen>();
        Quad("Screen_left", capture, -2.135f);
        Quad("Screen_Right", capture, 2.135f);
    }

    // the title menu of one language; its own script is not in the project, so each button has the
    // curtain (Ganeral_Event.SceneName set on the prefab) instantiated by GameOver.AnimationFinish
    static GameObject TitleMenu(int language)
    {
        GameObject menu = Quad("TitleMenu" + language, null, 0, 0, 1);
        // Each tuple holds a button name, the scene its curtains load and its height. The buttons
        // are 1 unit apart: Start at 1.2 opens levelSelect, Collection at 0.2 and Help at -0.8.
        foreach (var (name, scene, y) in new[] { ("Start", "levelSelect", 1.2f), ("Collection", "Collection", 0.2f), ("Help", "Help", -0.8f) })
        {
            GameObject button = Quad(name, menu, -3, y, -1);
            GameOver opens = button.AddComponent<GameOver>();
            // Every button gets a fresh pair from Curtains, so the curtains of Start carry
            // SceneName "levelSelect" and those of Help carry "Help".
            opens.Stage = Curtains(scene);
            Button(button, opens, "AnimationFinish", 0.8f);
        }
        return Prefab(menu);
    }

    static void BuildLevelSelect()
    {
        GameObject camera = MenuCamera(20);
        camera.AddComponent<Skybox>();
        camera.AddComponent<updatebackgroud>().Image = Textures("Background.Image", 9);
        Obj("UIManager", null).AddComponent<UIManager>();
        // The relics are 8 apart: Relic1 at -24, Relic4 at 0 and Relic7 at 24. Level takes i, so
        // it counts from 1.
        for (int i = 1; i <= 7; i++)
        {
            GameObject relic = Quad("Relic" + i, null, -24 + 8 * (i - 1), 10);
            relic.AddComponent<UIRadioBtn>();
            relic.AddComponent<relique>().Level = i;
        }

        GameObject level = Obj("LevelControl", null, 0, -6);
        LevelControl control = level.AddComponent<LevelControl>();
        control.Level_Image = Textures("Level_Image", 10);
        control.Level = "Level";
        control.Chip = "chip";
        Quad("Level", level, -1);
        Quad("Chip", level, 1);
        // This Score text becomes LevelControl's Score prefab. General shows the GameScore key
        // behind "Score: ".
        General score = Text("Score", null).gameObject.AddComponent<General>();
        score.key = "GameScore";
        score.perlude = "Score: ";
        control.Score = Prefab(score.gameObject);

        GameObject back = Quad("Back", null, -28, -16, -1);
        Button(back, back.AddComponent<returnmain>(), "ReturnMainMenu");
    }

    static void BuildReward()
    {
        MenuCamera(20);
        Obj("UIManager", null).AddComponent<UIManager>();
        GameObject back = Quad("Back", null, -28, -16, -1);
        Button(back, back.AddComponent<returnmain>(), "ReturnMainMenu");

        // Reward_Button looks up the object whose name holds "List" to disable and enable its buttons
        GameObject list = Obj("List", null, -28, 14);
        ListManege items = list.AddComponent<ListManege>();
        // Seven items, as many as the rows of RewardsSystem.Rewards_Array and the T_Reward
        // textures below.
        items.Item = new GameObject[7];
        for (int i = 0; i < 7; i++) items.Item[i] = Prefab(Quad("Item" + i, null));
        // The back button is the only entry in AllButton.
        items.AllButton = new[] { back };

        GameObject element = Obj("Reward_Element", list, 20, 0);
        Reward_Element medals = element.AddComponent<Reward_Element>();
        medals.T_ring = Textures("T_ring", 3);
        medals.T_Reward = Textures("T_Reward", 7);
        Quad("Finger", element, 0, -2, -1, false).AddComponent<Interlufe_finger>();
        GameObject medal = Obj("Medal", null);
        Quad("ring", medal);
        Quad("Reward", medal, 0, 0, -0.1f);
        medals.M_Reward = Prefab(medal);
        medals.M_Reward_dialog = MedalDialog();
        Reward_Button room = element.AddComponent<Reward_Button>();
        // While it is disabled, Unity runs none of this component's Update callbacks until
        // something enables it.
        room.enabled = false;
        room.RewardRoom = RewardRoom();

        ItemList used = Obj("ItemList", null, 0, -12).AddComponent<ItemList>();
        // Five Equip prefabs, the same count as the ItemList that Result builds for the round's
        // results.
        used.Equip = new GameObject[5];
        for (int i = 0; i < 5; i++) used.Equip[i] = Prefab(Quad("Equip" + i, null));
    }

    static GameObject MedalDialog()
    {
        GameObject dialog = Quad("MedalDialog", null);
        Reward_Dialog info = dialog.AddComponent<Reward_Dialog>();
        dialog.AddComponent<MoveScal>();
        // MoveScal stays active, while this ObjectMove starts disabled.
        dialog.AddComponent<ObjectMove>().enabled = false;
        Quad("Expain", dialog, 0, -3, -0.1f).AddComponent<TextMesh>();
        Quad("Word_bg", dialog, 0, -3);
        GameObject list = Obj("Reward_list", dialog, 0, 2, -0.1f);
        // Reward_Dialog.myObject holds the ring and reward quads under Reward_list, in that order.
        info.myObject = new[] { Quad("ring", list), Quad("Reward", list, 0, 0, -0.1f) };
        return Prefab(dialog);
    }

    static GameObject RewardRoom()
    {
        GameObject room = Quad("RewardRoom", null, 0, 0, -5);
        room.AddComponent<ObjectMove>();
        // The OK button names OK on the Reward_room added to this same room.
        Button(Quad("OK", room, 0, -15, -1), room.AddComponent<Reward_room>(), "OK");
        return Prefab(room);
    }

    static void BuildCollection()
    {
        MenuCamera(20);
        Obj("UIManager", null).AddComponent<UIManager>();
        Collection_main main = Obj("Collection", null).AddComponent<Collection_main>();
        // Curtains(null) leaves SceneName unset on both curtains.
        main.Loading = Curtains(null);
        // Back and OnReward both name methods on main, and both are children of its object.
        Button(Quad("Back", main.gameObject, -28, -16, -1), main, "Back");
        Button(Quad("OnReward", main.gameObject, 0, 0, -1), main, "OnReward");
    }

    static void BuildHelp()
    {
        MenuCamera(20);
        Obj("UIManager", null).AddComponent<UIManager>();
        Help_Main main = Obj("Help_Main", null).AddComponent<Help_Main>();
        main.Loading = Curtains(null);
        Button(Quad("Back", null, -28, -16, -1), main, "Back");
        // Each page name is also the name of its button and of the Help_Main method that button
        // names. "Abount" is used as it stands.
        string[] pages = { "Abount", "SuperKill", "Items" };
        main.Element = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            main.Element[i] = HelpPage(pages[i]);
            // Buttons run down 6 apart: Abount at 8, SuperKill at 2 and Items at -4. main.Element
            // keeps the same index order.
            Button(Quad(pages[i], null, -28, 8 - 6 * i, -1), main, pages[i]);
        }
    }

    // a help page, captioned with the button that opens it
    static GameObject HelpPage(string name)
    {
        // For example, HelpPage("Items") gives "HelpItems", captioned "Items".
        GameObject page = Quad("Help" + name, null);
        Text("Page", page, 0, 10, name);
        return Prefab(page);
    }
}
