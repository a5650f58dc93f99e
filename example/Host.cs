// The host: it does Unity's part for the game's scripts on the stand-in engine. It builds the scenes in
// code (PlayScene.cs, PlayDialogs.cs, MenuScenes.cs), runs frames, turns board cells and object names
// into pointer input, and tells what the screen shows. Textures are blank placeholders named after
// their array and index.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static partial class Host
{
    /// <summary>
    /// With RealTime off, each frame advances game time by exactly this step. With it on, this is
    /// the pacing target, so frames come about thirty times a second.
    /// </summary>
    public const float FrameTime = 1f / 30;
    /// <summary>
    /// Off, frames run back to back, so a scripted run gives the same result on any machine; on,
    /// Frame sleeps to keep pace with the wall clock.
    /// </summary>
    public static bool RealTime;

    // registers the scenes and opens the PlayerPrefs file (null: a fresh store in memory)
    public static void Setup(string prefsFile)
    {
        // Clearing both first lets Setup run again without duplicate names.
        // Application.LoadLevel(int) indexes BuildOrder, so GUI_1 is level 0, levelSelect 1 and
        // PlayScene 2.
        Engine.Scenes.Clear();
        Engine.BuildOrder.Clear();
        Register("GUI_1", BuildTitle);
        Register("levelSelect", BuildLevelSelect);
        Register("PlayScene", BuildPlayScene);
        Register("Reward", BuildReward);
        Register("Collection", BuildCollection);
        Register("Help", BuildHelp);
        // Open drops all held values before reading the file, so nothing carries over from an
        // earlier Setup.
        PlayerPrefs.Open(prefsFile);
    }

    static void Register(string name, Action build)
    {
        Engine.Scenes[name] = build;
        Engine.BuildOrder.Add(name);
    }

    // ---- building ----

    public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so x, y and z are local to it; with no parent
        // they are world coordinates.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // an object that is drawn: a quad with a renderer
    public static GameObject Quad(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool visible = true)
    {
        GameObject go = Obj(name, parent, x, y, z);
        // A hidden quad still has its renderer, only disabled, so a script can show it later;
        // Board and Show read renderer.enabled to tell what is drawn.
        go.AddComponent<MeshRenderer>().enabled = visible;
        return go;
    }

    public static Texture[] Textures(string array, int count)
    {
        var textures = new Texture[count];
        // Textures("gem", 2) gives textures named gem[0] and gem[1]; Index later turns gem[1] back
        // into 1.
        for (int i = 0; i < count; i++) textures[i] = new Texture(array + "[" + i + "]");
        return textures;
    }

    public static GameObject Prefab(GameObject go) { return Engine.MakePrefab(go); }

    public static UIButton Button(GameObject go, MonoBehaviour script, string method, float size = 3)
    {
        UIButton b = go.AddComponent<UIButton>();
        b.scriptWithMethodToInvoke = script;
        b.methodToInvoke = method;
        // Both sides get size, so the hit area is square; UIManager accepts a pointer within half
        // of each side, 1.5 units from the centre by default.
        b.width = b.height = size;
        // Show reads renderer.enabled on every button object, so each button gets a renderer if it
        // has none.
        if (go.renderer == null) go.AddComponent<MeshRenderer>();
        return b;
    }

    public static AudioSource Sound(GameObject go, bool playOnAwake = false, bool loop = false)
    {
        AudioSource a = go.AddComponent<AudioSource>();
        // False by default here, unlike AudioSource's own true, so a sound plays only when a
        // script calls Play; Engine.Load starts those left with playOnAwake once the scene is
        // built.
        a.playOnAwake = playOnAwake;
        a.loop = loop;
        return a;
    }

    public static TextMesh Text(string name, GameObject parent, float x = 0, float y = 0, string text = "")
    {
        TextMesh t = Obj(name, parent, x, y).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    // Unity's animation clip stands here: its events reach the object at their times
    public static ClipEvents Clip(GameObject go, string message, params float[] times)
    {
        ClipEvents c = go.AddComponent<ClipEvents>();
        c.Message = message;
        // The times are seconds since the component's first Update and must ascend, since
        // ClipEvents takes them in turn; with no times nothing is sent.
        c.Times = times;
        return c;
    }

    // the loading curtain: LoadAnimation, then its event component loads SceneName
    public static GameObject LoadingPrefab<T>(string name, int step = 1) where T : Ganeral_Event, new()
    {
        GameObject go = Quad(name, null, 0, 0, -8);
        Sound(go);
        // AnimationFinish on this component takes a step. Above 0 it loads SceneName, which is
        // left empty here and must be set on the copy; otherwise it destroys the curtain and
        // re-enables UIManager.
        T ev = go.AddComponent<T>();
        LoadAnimation anim = go.AddComponent<LoadAnimation>();
        anim.frames = Textures(name + ".frames", 6);
        anim.Step = step;
        anim.ScriptWithMethodToInvoke = go;
        anim.MethodToInvoke = "AnimationFinish";
        // Turning it into a prefab last leaves every component in place for Instantiate to copy.
        return Prefab(go);
    }

    // ---- running ----

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Frame();
    }

    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double lastFrame;

    public static void Frame()
    {
        if (!RealTime)
        {
            Engine.Frame(FrameTime);
            return;
        }
        // These are the seconds still owed before the next frame is due: with the last frame at
        // 1.000 s and the clock at 1.010 s, it sleeps about 0.023 s.
        double wait = lastFrame + FrameTime - clock.Elapsed.TotalSeconds;
        if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
        double now = clock.Elapsed.TotalSeconds;
        // The step is clamped to 0.25 s. A stall, such as the first frame, whose lastFrame is
        // still 0 after setup, therefore cannot push timers far ahead at once.
        Engine.Frame((float)Math.Min(now - lastFrame, 0.25));
        lastFrame = now;
    }

    public static void Wait(float seconds)
    {
        // This counts game time, not wall time: with RealTime off, Wait(1) runs about 30 frames,
        // and zero or a negative value runs none.
        float end = Time.time + seconds;
        while (Time.time < end) Frame();
    }

    public static bool BoardIdle
    {
        get
        {
            // Idle means a round has begun and is not paused, no gem is moving, no special effect
            // is playing and no clear is pending.
            return Bejeweled.GameBeginFlag && !Bejeweled.pausegame && Bejeweled.DiamondAction == 0 && !Bejeweled.FirePlaying
                && !Bejeweled.ThunderPlaying && !Bejeweled.SuperEnergyPlaying && !Bejeweled.SuperStarPlaying
                && !Bejeweled.BigPlaying && !Bejeweled.singleMovePlaying && !Bejeweled.clearFlag;
        }
    }

    // lets frames run until the board takes input again (a player waits for it too), at most 10 s;
    // between falls the board stands still for up to 4 frames while DiamondCore is still busy
    public static void WaitIdle()
    {
        float end = Time.time + 10;
        int still = 0;
        // Eight idle frames in a row, twice the longest still spell between falls, end the wait;
        // any busy frame resets the count.
        while (Time.time < end && still < 8)
        {
            Frame();
            still = BoardIdle ? still + 1 : 0;
        }
    }

    /// <summary>
    /// Each cell is four world units, and rows go downward: Cell(2, 3) is (12, -8, 0), the same
    /// mapping CenterPlay uses.
    /// </summary>
    public static Vector3 Cell(int row, int column) { return new Vector3(column * 4, -row * 4, 0); }

    static Vector3 ToScreen(Vector3 world)
    {
        Vector3 s = Camera.mainCamera.WorldToScreenPoint(world);
        // The depth is dropped here; UIManager maps the point back to the world using the camera's
        // own z.
        return new Vector3(s.x, s.y, 0);
    }

    public static void Press(Vector3 world)
    {
        Engine.Press(ToScreen(world));
        // The press lasts this one frame: Update sees GetMouseButtonDown, then Input.EndFrame
        // clears it, so press and release fall on separate frames.
        Frame();
    }

    public static void Release(Vector3 world)
    {
        Engine.Release(ToScreen(world));
        Frame();
    }

    public static void Drag(int r1, int c1, int r2, int c2)
    {
        // Drag releases one frame after the press and checks neither that the cells are adjacent
        // nor that they are on the board.
        WaitIdle();
        Press(Cell(r1, c1));
        Release(Cell(r2, c2));
    }

    public static void Tap(int row, int column)
    {
        WaitIdle();
        Press(Cell(row, column));
        Release(Cell(row, column));
    }

    public static bool Click(string name)
    {
        // Click does not wait for the board and returns true whenever the object exists, even if
        // no button takes the press.
        GameObject go = GameObject.Find(name);
        if (go == null) return false;
        Press(go.transform.position);
        Release(go.transform.position);
        return true;
    }

    // ---- what the screen shows ----

    static string TextureName(GameObject go)
    {
        Texture t = go != null && go.renderer != null ? go.renderer.material.mainTexture : null;
        // A Texture2D is shown by its size, as its constructor gives it no name; no object,
        // renderer or main texture gives "-".
        return t == null ? "-" : t is Texture2D capture ? "capture " + capture.width + "x" + capture.height : t.name;
    }

    static string Index(string textureName)
    {
        int open = textureName.IndexOf('[');
        // Index("gem[44]") gives 44; a name without [ comes back whole, so "-" stays "-".
        return open < 0 ? textureName : textureName.Substring(open + 1).TrimEnd(']');
    }

    // each cell: the index of the texture its "Diamond" shows in DiamondAndSoilCtrl.TextureArray
    // (42-50 gems by shape, below 42 soil), then marks: $ coin, F fire, T thunder, S super energy,
    // * super star, r rare, h hidden, ~ hint wave, + cursor, d dust (boss chip)
    public static string Board()
    {
        GameObject board = GameObject.Find("BlackGroud");
        if (board == null) return "no board";
        var cells = new string[8, 8];
        var marks = new string[8, 8];
        for (int k = 0; k < board.transform.childCount; k++)
        {
            Transform child = board.transform.GetChild(k);
            Vector3 p = child.position;
            // A child at (12.3, -7.8) rounds to row 2, column 3. The distance test then drops
            // children more than one unit from a cell centre, such as gems mid-fall, and any off
            // the 8 by 8 board.
            int r = (int)Math.Round(-p.y / 4), c = (int)Math.Round(p.x / 4);
            if (r < 0 || r > 7 || c < 0 || c > 7 || Vector3.Distance(new Vector3(p.x, p.y, 0), Cell(r, c)) > 1) continue;
            GameObject go = child.gameObject;
            // Wave and dust marks come from any object on the cell, before the filter below, and
            // end up after the gem's own marks.
            if (go.GetComponent<WaveCtrl>() != null) marks[r, c] += "~";
            if (go.GetComponent<DustCtrl>() != null && child.Find("Dust").renderer.enabled) marks[r, c] += "d";
            // The first gem object found for a cell is the one reported; later ones on the same
            // cell are skipped.
            if (go.GetComponent<DiamondAndSoilCtrl>() == null || cells[r, c] != null) continue;
            cells[r, c] = Index(TextureName(child.Find("Diamond").gameObject));
            string m = "";
            switch (go.tag)
            {
                case "CoinTag": m += "$"; break;
                case "FireTag": m += "F"; break;
                case "ThunderTag": m += "T"; break;
                // The tag Thunder, unlike ThunderTag, is shown as super energy.
                case "Thunder": m += "S"; break;
                case "SuperStarTag": m += "*"; break;
            }
            if (child.Find("Rare").renderer.enabled) m += "r";
            if (child.Find("Hide").renderer.enabled) m += "h";
            if (go.GetComponentInChildren<MouseCtrl>() != null && go.GetComponentInChildren<MouseCtrl>().GetComponentInChildren<Renderer>().enabled) m += "+";
            marks[r, c] = m + marks[r, c];
        }
        var sb = new StringBuilder();
        for (int r = 0; r < 8; r++)
        {
            // Empty cells show a dot, and each entry is padded to six characters so columns line
            // up until an entry runs longer.
            for (int c = 0; c < 8; c++) sb.Append(((cells[r, c] ?? ".") + marks[r, c]).PadRight(6));
            sb.AppendLine();
        }
        return sb.ToString().TrimEnd();
    }

    public static string Show()
    {
        var lines = new List<string> { "level: " + Application.loadedLevelName };
        GameObject[] objects = Engine.SceneObjects.ToArray();
        // The first object with a DigitTimeControl gives the time from its children Minut0,
        // Second1 and Second2: textures ending [2], [0] and [5] read 2:05.
        GameObject time = objects.FirstOrDefault(o => o.GetComponent<DigitTimeControl>() != null);
        if (time != null)
            lines.Add("time: " + Index(TextureName(time.transform.Find("Minut0").gameObject)) + ":"
                + Index(TextureName(time.transform.Find("Second1").gameObject)) + Index(TextureName(time.transform.Find("Second2").gameObject)));
        foreach (GameObject go in objects)
        {
            // A Skybox reports the name of its _FrontTex, which is blank when unset; any other
            // object reports its own texture.
            if (go.GetComponent<Battery>() != null || go.GetComponent<TimebarControl>() != null || go.GetComponent<Expression>() != null
                || go.GetComponent<updatebackgroud>() != null || go.GetComponent<Assess>() != null || go.GetComponent<Chip>() != null)
                lines.Add(go.name + ": " + (go.GetComponent<Skybox>() != null ? go.GetComponent<Skybox>().material.GetTexture("_FrontTex")?.name : TextureName(go)));
            if (go.GetComponent<LevelControl>() != null || go.GetComponent<CaptureScreen>() != null || go.GetComponent<RelicCtrl>() != null)
                lines.Add(go.name + ":" + string.Concat(Enumerable.Range(0, go.transform.childCount).Select(i => " " + TextureName(go.transform.GetChild(i).gameObject))));
            if (go.GetComponent<Reward_Dialog>() != null)
                lines.Add(go.name + ": " + string.Join(" ", go.GetComponent<Reward_Dialog>().myObject.Select(TextureName)));
            TextMesh text = go.GetComponent<TextMesh>();
            // Text counts as shown when its object has no renderer or an enabled one.
            if (text != null && text.text != "" && (go.renderer == null || go.renderer.enabled)) lines.Add("text " + go.name + ": " + text.text.Replace("\n", " / "));
        }
        foreach (string label in GUI.Labels) lines.Add("label: " + label.Replace("\n", " / "));
        // This lists root objects whose names end in (Clone).
        lines.Add("on screen: " + string.Join(", ", objects.Where(o => o.transform.parent == null && o.name.EndsWith("(Clone)")).Select(o => o.name)));
        lines.Add("buttons: " + string.Join(", ", objects.Where(o => o.GetComponent<UIButton>() != null).Select(o =>
            o.name + (o.GetComponent<UIButton>().controlIsEnabled ? " on" : " off") + (o.renderer.enabled ? "" : " hidden"))));
        // A radio button in state 1 reads as locked and any other state as open; the line is left
        // out when there are none.
        string radios = string.Join(", ", objects.Where(o => o.GetComponent<UIRadioBtn>() != null).Select(o =>
            o.name + (o.GetComponent<UIRadioBtn>().state == 1 ? " locked" : " open")));
        if (radios != "") lines.Add("relics: " + radios);
        lines.Add("playing: " + string.Join(", ", objects.Where(o => o.GetComponent<AudioSource>() != null && o.GetComponent<AudioSource>().isPlaying).Select(o => o.name)));
        GameObject light = GameObject.Find("Directional light");
        if (light != null) lines.Add("light: " + light.GetComponent<Light>().intensity.ToString("0.0"));
        lines.Add("ad banner: " + (AndroidPlugin.AdBannerShown ? "shown" : "hidden"));
        // This gives the count of all recorded errors and only the first line of the last one.
        if (Engine.Errors.Count > 0) lines.Add("script errors: " + Engine.Errors.Count + ", last: " + Engine.Errors[Engine.Errors.Count - 1].Split('\n')[0]);
        return string.Join(Environment.NewLine, lines);
    }

    public static string Prefs()
    {
        return string.Join(Environment.NewLine, PlayerPrefs.All.Select(p => p.Key + " = " + p.Value));
    }

    // one typed command; false when it was quit
    public static bool Execute(string line, TextWriter output)
    {
        // A null separator splits on any whitespace and empty entries are dropped, so extra spaces
        // are harmless and a blank line does nothing.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        try
        {
            switch (w[0])
            {
                case "wait": Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                // A missing argument raises IndexOutOfRangeException and a bad number raises
                // FormatException; both are reported below as a bad command.
                case "drag": Drag(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]), int.Parse(w[4])); break;
                case "tap": Tap(int.Parse(w[1]), int.Parse(w[2])); break;
                case "click": if (!Click(w[1])) output.WriteLine("no object named " + w[1]); break;
                case "send":
                    // send calls the method through SendMessage, then runs one frame so its
                    // effects appear.
                    GameObject go = GameObject.Find(w[1]);
                    if (go == null) output.WriteLine("no object named " + w[1]);
                    else { go.SendMessage(w[2]); Frame(); }
                    break;
                case "set":
                    PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
                    // what the missing settings screen does after changing music or sound
                    if (w[1] == "GameMusic" || w[1] == "GameSound") ButtonCtrl.StateHaveChange = SetMenuMusic.StateHaveChange = true;
                    break;
                // LoadLevel only queues the scene; the frame after it loads the scene at its end.
                case "load": Application.LoadLevel(w[1]); Frame(); break;
                case "board": output.WriteLine(Board()); break;
                case "show": output.WriteLine(Show()); break;
                case "prefs": output.WriteLine(Prefs()); break;
                // PlayerPrefs reach their file only through Save, here or in Program when input
                // ends.
                case "quit": PlayerPrefs.Save(); return false;
                default: output.WriteLine("commands: wait S, drag R1 C1 R2 C2, tap R C, click NAME, send NAME METHOD, set KEY VALUE, load SCENE, board, show, prefs, quit"); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // Other exceptions, such as OverflowException for a number too big for int, are not
            // caught and reach the caller.
            output.WriteLine("bad command: " + line);
        }
        return true;
    }
}

// Stands in for a Unity animation clip on the object: sends its animation event at each of the times
public class ClipEvents : MonoBehaviour
{
    public string Message;
    public float[] Times;
    /// <summary>
    /// Seconds since the first Update, and the index of the next time to send.
    /// </summary>
    float clock;
    int next;

    void Update()
    {
        clock += Time.deltaTime;
        // A while rather than an if, so several times passed within one long frame all send, in
        // order, in that frame.
        while (next < Times.Length && clock >= Times[next])
        {
            next++;
            SendMessage(Message);
        }
    }
}
