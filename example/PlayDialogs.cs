// PlayScene's dialogs: pause, the round's end (target reached or game over, then the results with
// their buttons) and the add-time animation.
using UnityEngine;

public static partial class Host
{
    /// <summary>
    /// Index 0 holds the English text and 1 the Chinese, matching the language argument of
    /// PauseDialog.
    /// </summary>
    static readonly string[] PauseTitle = { "PAUSE", "暂停" };
    static readonly string[] PauseRemider = { "QUIT THIS ROUND AND\nBACK TO LEVEL SELECT?", "是否放弃本局游戏,\n返回选关?" };

    static GameObject PauseDialog(int language)
    {
        GameObject dialog = Quad("PauseDialog" + language, null, 11, 18, -2);
        dialog.AddComponent<ObjectMove>();
        PauseCtrol pause = dialog.AddComponent<PauseCtrol>();
        pause.TitleObject = Text("Title", dialog, 0, 3).gameObject;
        pause.RemiderObject = Text("Remider", dialog, 0, 1).gameObject;
        pause.Title = PauseTitle[language];
        pause.Remider = PauseRemider[language];
        pause.color = Color.white;
        // Each pause dialog gets only the curtain of its own language.
        pause.Loading = LoadingPrefab<AnimationEvent>("Loading" + language);
        // Yes and No sit at -4 and 4 and name the PauseCtrol methods of the same names.
        Button(Quad("Yes", dialog, -4, -4, -1), pause, "Yes");
        Button(Quad("No", dialog, 4, -4, -1), pause, "No");
        return Prefab(dialog);
    }

    static void BuildResultPrefabs(Bejeweled game)
    {
        // Built once and shared: the timer and the GameOver dialog below refer to these same two
        // prefabs.
        GameObject[] results = { Result(0), Result(1) };

        GameObject timer = Obj("ResultTimer", null);
        // Entries 0 and 2 are the English result and entries 1 and 3 the Chinese one.
        timer.AddComponent<Timer>().MyObject = new[] { results[0], results[1], results[0], results[1] };
        Prefab(timer);

        game.SuccessDialog = new GameObject[2];
        for (int language = 0; language < 2; language++)
        {
            GameObject done = Quad("TargetDone" + language, null, 14, -14, -4);
            // Both languages' TargetDone dialogs point at the same timer object.
            done.AddComponent<TargetDone>().Myobject = timer;
            game.SuccessDialog[language] = Prefab(done);
        }

        GameObject over = Quad("GameOver", null, 14, -14, -4);
        // GameOver.Stage here holds the two results, where in TitleMenu it held curtains.
        over.AddComponent<GameOver>().Stage = results;
        Clip(over, "AnimationFinish", 1.5f);
        game.StageDialog = Prefab(over);

        GameObject time = Obj("AddTime", null, 14, -14, -4);
        Time3 t3 = time.AddComponent<Time3>();
        t3.Image = Textures("AddTime.Image", 10);
        t3.Speed = 0.1f;
        t3.MethodToInvoke = "TimeAnimationFinish";
        Quad("Time3", time);
        Clip(time, "AnimationFinish", 0.3f, 0.6f, 0.9f);
        game.TimePrefab = Prefab(time);
    }

    // the results: grade, chip, figures, used items and the buttons of the mode being played
    static GameObject Result(int language)
    {
        GameObject dialog = Quad("Result" + language, null, 14, -14, -5);
        GameBouns bouns = dialog.AddComponent<GameBouns>();
        // Unlike PauseDialog, each result gets the curtains of both languages, whatever its own
        // language is.
        bouns.Loading = new[] { LoadingPrefab<AnimationEvent>("Loading0"), LoadingPrefab<AnimationEvent>("Loading1") };
        Clip(dialog, "OnDialog", 0.5f);

        Assess assess = Quad("Assess", dialog, 0, 8).AddComponent<Assess>();
        assess.AssessImage = Textures("Assess.AssessImage", 4);
        assess.Grades = new[] { Quad("Grade1", dialog, 3, 8, 0, false), Quad("Grade2", dialog, 5, 8, 0, false) };
        Quad("Chip", dialog, -8, 8, 0, false).AddComponent<Chip>().LevelChip = Textures("Chip.LevelChip", 56);

        // Each row holds a PlayerPrefs key, a prefix and a suffix. For example, row 0 for language
        // 0 gives key GameDepth, prefix "Depth: " and suffix "m".
        string[][] figures = language == 0
            ? new[] { new[] { "GameDepth", "Depth: ", "m" }, new[] { "ComboHits", "Combo: ", "" }, new[] { "AddCoin", "Coins: ", "" }, new[] { "GameScore", "Score: ", "" } }
            : new[] { new[] { "GameDepth", "深度: ", "米" }, new[] { "ComboHits", "连击: ", "" }, new[] { "AddCoin", "金币: ", "" }, new[] { "GameScore", "分数: ", "" } };
        for (int i = 0; i < figures.Length; i++)
        {
            // Rows go down 2 apart, at heights 5, 3, 1 and -1.
            General g = Text(figures[i][0], dialog, -6, 5 - 2 * i).gameObject.AddComponent<General>();
            g.key = figures[i][0];
            g.perlude = figures[i][1];
            g.Suffix = figures[i][2];
            if (g.key == "GameScore") g.gameObject.AddComponent<GameBouns_BtnManag>().Mode = 1; // kept in challenge mode only
        }
        Text("Add90TimeNum", dialog, 6, 5).gameObject.AddComponent<Show>().key = "Add90TimeNum";

        ItemList items = Obj("ItemList", dialog, -6, -4).AddComponent<ItemList>();
        items.Equip = new GameObject[5];
        for (int i = 0; i < 5; i++) items.Equip[i] = Prefab(Quad("Equip" + i, null));

        GameObject next = Quad("NextStage", dialog, 8, -8, -1);
        next.AddComponent<NextStage>();
        Button(next, bouns, "NextStage");
        // BackMenu (mode 0) and BackTitle (mode 1) share x = -8. By the rule of ModeButton, each
        // stays only in its own mode.
        ModeButton("Replay", dialog, 0, bouns, "Replay", 0);
        ModeButton("BackMenu", dialog, -8, bouns, "BackMenu", 0);
        ModeButton("BackTitle", dialog, -8, bouns, "BackTitle", 1);
        return Prefab(dialog);
    }

    // a button kept in one mode only (GameBouns_BtnManag) and shrunk away in the other (ButtonManege)
    static void ModeButton(string name, GameObject dialog, float x, GameBouns bouns, string method, int mode)
    {
        // Every mode button sits at y = -8, in the same row as NextStage.
        GameObject b = Quad(name, dialog, x, -8, -1);
        Button(b, bouns, method);
        b.AddComponent<GameBouns_BtnManag>().Mode = mode;
        // Both components get the same mode value.
        b.AddComponent<ButtonManege>().ShowBtn = mode;
    }
}
