// The start: does the host's part for the scripts in src/ and no more. It builds the scene they
// expect, starts the backend and CDN stand-in, runs the frame loop and reads typed commands, one a
// line (see README.md). What the Android and iOS host stand-ins are told shows on standard output.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Number of post bubbles, Xin0 to Xin7, made under BuidXin.
    /// </summary>
    const int Markers = 8;
    /// <summary>
    /// Scale given to the single-person bubble and to any bubble the person command fills.
    /// </summary>
    const float PersonSize = 20;

    public static void Main()
    {
        // The server serves the www folder beside the assemblies on a free loopback port, and the
        // proxy setting below needs that port.
        int port = CdnServer.Start(Path.Combine(AppContext.BaseDirectory, "www"));
        // This is set before the scene is built and the first frame runs, so every download the
        // scripts start goes to the local server rather than to the addresses they name.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        BuildScene();
        // One frame runs each active script's Start before any command is read, so the ready line
        // shows the sleep timeout as the scripts left it.
        Player.Frame();
        Console.WriteLine($"ready: backend and CDN stand-in on 127.0.0.1:{port}, screen sleep timeout {Screen.sleepTimeout}");
        bool quit = false;
        // A script calling Application.Quit ends the loop once the current command has finished.
        Application.quitting += () => quit = true;
        string line;
        while (!quit && (line = Console.ReadLine()) != null && line != "quit")
        {
            // Repeated spaces give no empty words. A bad number or a missing word throws, and only
            // the message is printed. The sdk command's reflection call wraps a script's
            // exception, which is why the inner one is shown.
            try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        Console.WriteLine("quit");
    }

    static void Run(string[] w)
    {
        // A blank line runs no frame.
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "frames":
                // This returns so that no extra frame follows: "frames 3" advances exactly three
                // frames, each 0.02 s at time scale 1.
                for (int i = int.Parse(w[1]); i > 0; i--) Player.Frame();
                return;
            // A press or key lasts only for the frame run after the switch, because Input.EndFrame
            // clears it. A tap therefore takes "press x y" and then "release".
            case "press": Input.Press(float.Parse(w[1]), float.Parse(w[2])); break;
            case "release": Input.Release(); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); break;
            case "person":
                // This counts people bubbles in creation order across all objects. Of those built
                // here, the three TX bubbles are 0 to 2 and otherpeople is 3. The command needs
                // seven words, and an index past the end throws.
                var person = GameObject.All.Select(g => g.GetComponent<RoundPeopleReadInfo>()).Where(p => p != null).ElementAt(int.Parse(w[1]));
                person.SetWM(w[2], w[3], w[4]);
                person.SetInfo(w[5], w[6]);
                person.SetSize(PersonSize);
                person.ReadTouXiang();
                break;
            case "sdk":
                // Calls the public static SDK method of that name, as the native app would, with
                // the remaining words as string arguments. Their count must match the method's
                // parameters, and no frame runs afterwards.
                typeof(SDK).GetMethod(w[1]).Invoke(null, w.Skip(2).ToArray());
                return;
            case "show":
                // This searches every object, inactive ones included, unlike GameObject.Find. An
                // unknown name ends in a null reference error.
                Show(GameObject.All.Find(g => g.name == w[1]).transform, "");
                return;
            default:
                // Only objects active in the hierarchy are found. The words after the method name
                // are joined into one string: "AllSystem Foo a b" sends Foo("a b"), and with no
                // further words the argument is null.
                var target = GameObject.Find(w[0]) ?? throw new ArgumentException("no active object " + w[0]);
                target.SendMessage(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null);
                break;
        }
        // A frame follows each command so that Update and coroutines react to it before the next
        // line is read.
        Player.Frame();
    }

    /// <summary>Prints the object and its children, one a line.</summary>
    static void Show(Transform t, string indent)
    {
        var g = t.gameObject;
        string s = $"{indent}{g.name} active={g.activeSelf} pos={t.localPosition} scale={t.localScale}";
        // Forward changes only through LookAt, so a direction is printed just for objects that
        // were turned.
        if (t.forward.z != 1) s += " facing=" + t.forward;
        if (g.GetComponent<TextMesh>() is TextMesh mesh) s += $" text=\"{mesh.text}\"";
        if (g.GetComponent<Text>() is Text text) s += $" text=\"{text.text}\" color={text.color}";
        if (g.GetComponent<Renderer>()?.material.mainTexture is Texture tex) s += $" texture={tex.width}x{tex.height}";
        if (g.GetComponent<Image>() is Image image) s += $" fill={image.fillAmount:0.###}";
        if (g.GetComponent<GaoSiMoHu>() is GaoSiMoHu blur) s += " blur=" + (blur.enabled ? "on" : "off");
        if (g.GetComponent<AudioSource>()?.isPlaying == true) s += " playing";
        // Escaping line breaks keeps each object on one output line.
        Console.WriteLine(s.Replace("\r", "\\r").Replace("\n", "\\n"));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, float scale = 1, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localScale = Vector3.one * scale;
        g.SetActive(active);
        return g;
    }

    static GameObject Renderer(string name, GameObject parent)
    {
        var g = Make(name, parent);
        g.AddComponent<Renderer>();
        return g;
    }

    /// <summary>A post bubble, hidden until BuidXin fills it; the distance label is its first text.</summary>
    static GameObject Post(string name, GameObject parent)
    {
        // Scale 0 hides the bubble and also makes it untouchable. The raycast radius is half the
        // largest world scale, so 0 gives radius 0 and no ray can hit it.
        var g = Make(name, parent, scale: 0);
        g.AddComponent<Collider>();
        g.AddComponent<MoveOnOff>();
        var v = g.AddComponent<V2Type>();
        v.m_long = Make("Long", g);
        v.m_long.AddComponent<TextMesh>();
        v.m_text = Make("Text", g);
        v.m_text.AddComponent<TextMesh>();
        v.m_bTuPian = Renderer("TuPian", g);
        v.m_sTouXiang = Renderer("TouXiang", g);
        v.m_bTouXiang = Renderer("BTouXiang", g);
        v.m_videoPlay = Make("VideoPlay", g);
        v.m_TuBiao = Make("TuBiao", g);
        v.m_music = Make("Music", g);
        return g;
    }

    /// <summary>A people bubble, sized by the native app's people list.</summary>
    static RoundPeopleReadInfo Person(string name, GameObject parent, float x, float y, float scale)
    {
        var g = Make(name, parent, x, y, scale: scale);
        g.AddComponent<Collider>();
        var p = g.AddComponent<RoundPeopleReadInfo>();
        p.m_name = Make("Name", g);
        p.m_name.AddComponent<TextMesh>();
        p.m_W = Make("W", g);
        p.m_M = Make("M", g);
        p.m_Pic = Renderer("Pic", g);
        return p;
    }

    static GameObject Slider(string name, float value)
    {
        var g = Make(name);
        g.AddComponent<Slider>().value = value;
        var lower = Make("down", g);
        lower.AddComponent<Image>();
        lower.AddComponent<down>();
        var upper = Make("shang", g);
        upper.AddComponent<Image>();
        upper.AddComponent<shang>();
        return g;
    }

    /// <summary>The scene: camera at z -1000 looking along +z, the tag view, the people view and the UI.</summary>
    public static void BuildScene()
    {
        var camera = Make("Camera", z: -1000);
        camera.AddComponent<Camera>();
        camera.AddComponent<GaoSiMoHu>();
        // The point that an opened post bubble moves toward, 100 units in front of the camera.
        Make("MuBiao", z: -900);
        var sound = Make("MAc");
        sound.AddComponent<AudioSource>();
        var progress = Slider("Progress", 0.4f);
        Make("SystemInfo").AddComponent<SystemInfo>();
        Make("MoveText", x: 300).AddComponent<MoveText>();

        var tags = Make("B_biao");
        var list = Make("BuidXin", tags);
        for (int i = 0; i < Markers; i++) Post("Xin" + i, list);
        // A tappable sphere of radius 25 at world (-300, -500). The camera ray starts at the
        // screen point minus (540, 960), so "press 240 460" hits it.
        var rubbet = Make("Rubbet", tags, -300, -500, scale: 50);
        rubbet.AddComponent<Collider>();
        // The single-post bubble sits at the root, outside the tag view.
        var one = Post("OtherBiaoQian", null);
        var arrow = Make("JianTou", y: -200, z: -800, scale: 0);

        // At scale 0 the whole people view is hidden. Its bubbles cannot be hit either, since
        // their world scale is the product of their parents' scales.
        var peopleView = Make("P_ren", scale: 0);
        var around = Make("BuildZhouBian", peopleView);
        // Three bubbles at x -200, 0 and 200, each at scale 0 until it is sized.
        for (int i = 0; i < 3; i++) Person("TX", around, -200 + 200 * i, -300, 0);
        var other = Person("otherpeople", peopleView, 0, 300, PersonSize).gameObject;
        var zhouBian = around.AddComponent<BuildZhouBian>();
        zhouBian.m_Progress = progress;
        zhouBian.otherpeople = other;

        var ticker = Make("DMOpen");
        for (int i = 0; i < 13; i++)
        {
            var text = Make("DMT", ticker);
            text.AddComponent<Text>();
            text.AddComponent<DMT>();
        }
        var dm = ticker.AddComponent<DMOpen>();
        dm.TextColors = new[] { new Color(1, 1, 1), new Color(1, 0.8f, 0.2f), new Color(0.4f, 0.9f, 1) };

        // BuidXin is added once the posts, ticker and slider exist, and its fields are all set
        // here, before its Start runs in the first frame.
        var b = list.AddComponent<BuidXin>();
        b.JianTou = arrow;
        b.o_people = one;
        b.m_huanyuan = Make("HuanYuan", active: false);
        b.m_lizi = Make("Lizi", active: false);
        b.m_zhezhao = Make("ZheZhao", active: false);
        b.m_Progress = progress;
        b.m_danmuBuild = ticker;
        b.PeopleAll = around;
        b.c_1 = Make("c_1");
        b.c_2 = Make("c_2");
        b.c_3 = Make("c_3");
        b.c_4 = Make("c_4");

        var all = Make("AllSystem").AddComponent<AllSystem>();
        all.B_biao = tags;
        all.P_ren = peopleView;
        all.m_biao = Make("m_biao");
        all.m_ren = Make("m_ren", active: false);

        var up = Make("UpChangeSystem").AddComponent<UpChangeSystem>();
        up.D_open = Make("D_open", active: false);
        up.D_close = Make("D_close");
        up.P_ren = peopleView;
        up.B_biao = tags;
        up.m_liebiao = Make("m_liebiao");
        up.m_shaixuan = Make("m_shaixuan");
        up.m_back = Make("m_back");

        var touch = Make("SheXianSeJi").AddComponent<SheXianSeJi>();
        touch._Camera = camera.GetComponent<Camera>();
        touch.MAc = sound;
        touch.MCamera = camera;
        touch.m_people = peopleView;
        touch.m_peopleJieMian = around;
        touch.m_biaoqianJieMian = list;
    }
}
