/*
 * Main runs Begin once, which fixes number formatting, registers Title, Game and Ending as the
 * scene builders, loads scene 0 and steps one 0.02 s frame so its objects exist and its scripts
 * get Awake and Start before any command. Each later input line goes to Command. Command fakes
 * clicks and pointer events on active objects found by name, queues key presses and axis values,
 * resizes the screen, prints the active hierarchy, or advances time in 0.02 s frames. The builders
 * share Make, Button, Drawn and Typed, and set each script's fields directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The host: builds the three scenes of the build settings in code, wired as the Inspector would,
// and plays them from typed commands.
public static class Host
{
    static void Main()
    {
        Begin();
        string line;
        // Reading stops at end of input or once Engine.quit is set, which Application.Quit does.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Begin()
    {
        // The invariant culture makes float.Parse in Command and the number formats in Show use a
        // dot as decimal separator on any locale, so "axis 0.5" parses the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The array index is the build index: scene 0 is Title, 1 is Game, 2 is Ending.
        Engine.scenes = new Action[] { Title, Game, Ending };
        SceneManager.LoadScene(0);
        // Engine.Frame is where a pending scene is built and scripts are awoken, so without this
        // frame Command would find no objects until the first wait.
        Engine.Frame(0.02f);
    }

    static GameObject Make(string name, Transform parent = null, float y = 0, bool active = true)
    {
        GameObject o = new GameObject(name);
        // The GameObject constructor already put the transform among the roots; SetParent takes it
        // out of its current sibling list and adds it to the parent's children, or back at the end
        // of the roots when parent is null.
        o.transform.SetParent(parent);
        // Position is set after parenting because the stub's setter stores it relative to the
        // parent, so y is always a world height.
        o.transform.position = new Vector3(0, y, 0);
        // An inactive object and its children are skipped by Engine.Active, so Find cannot reach
        // them and their scripts get no Awake, Start or Update until activated.
        o.SetActive(active);
        return o;
    }

    static Sprite Art(string name)
    {
        // A sprite carries only its name, which Show prints to tell images apart.
        return new Sprite { name = name };
    }

    static Button Button(string name, Transform parent, Action onClick)
    {
        GameObject o = Make(name, parent);
        o.AddComponent<Image>().sprite = Art(name);
        // The action is stored as the button's onClick, which Command's click invokes directly.
        o.AddComponent<Button>().onClick = onClick;
        return o.GetComponent<Button>();
    }

    static GameObject Drawn(string name, Transform parent, float y, Sprite sprite)
    {
        GameObject o = Make(name, parent, y);
        o.AddComponent<SpriteRenderer>().sprite = sprite;
        return o;
    }

    // A text that Print types out with its click sound, and the mute button for it and the GM.
    static void Typed(GameObject gm, Transform parent, string name, string text)
    {
        GameObject o = Make(name, parent);
        o.AddComponent<Text>().text = text;
        o.AddComponent<Print>();
        o.AddComponent<AudioSource>();
        // Each call adds another AudioController to the GM; each scene calls Typed once, so each
        // GM ends with one.
        AudioController audio = gm.AddComponent<AudioController>();
        // Both listed objects carry an AudioSource: the GM's is added by the scene builder before
        // this call.
        audio.AudioPlayers = new List<Transform> { gm.transform, o.transform };
        // The mute button is a root object, so it stays findable while the panel holding its text
        // is inactive.
        audio.audiocontrol = Button("Audio", null, audio.clickedAudio);
        // The button starts showing the very Sprite instance stored as audio.on, while off is a
        // separate sprite.
        audio.on = audio.audiocontrol.image.sprite = Art("on");
        audio.off = Art("off");
    }

    static List<Sprite> Arts(string name)
    {
        // Concatenation gives the names body1 to body4; callers use index 0 as the starting
        // sprite.
        return new List<Sprite> { Art(name + 1), Art(name + 2), Art(name + 3), Art(name + 4) };
    }

    static void Title()
    {
        Make("TapAwake").AddComponent<TapAwake>();
        GameObject gm = Make("GM");
        gm.AddComponent<AudioSource>();
        StartGame game = gm.AddComponent<StartGame>();
        // Intro, Cover and Help start inactive, so when the title appears only TapAwake, GM, the
        // Audio button, Start and Instruction are live.
        game.text = Make("Intro", null, 0, false).transform;
        Typed(gm, game.text, "IntroText", "Sort the falling waste into the right bin.");
        Button("Next", game.text, game.clikedNext);
        game.plane = Make("Cover", null, 0, false).transform;
        game.plane.gameObject.AddComponent<Image>().sprite = Art("cover");
        game.plane.gameObject.AddComponent<gradualchange>();
        game.instruction = Make("Help", null, 0, false).transform;
        game.instruction.gameObject.AddComponent<Text>().text = "Keys 1-4, the arrows or the bins switch bins; the axis or Left/Right move.";
        Button("Hide", game.instruction, game.clikedInstructionHide);
        Button("Start", null, game.clikedStart);
        Button("Instruction", null, game.clikedInstruction);
    }

    static void Game()
    {
        GameObject camera = Make("Camera");
        camera.AddComponent<Camera>().orthographicSize = 3.75f;
        camera.AddComponent<CamRatioAdapter>();
        Transform canvas = Make("Canvas").transform;
        Text time = Make("Time", canvas).AddComponent<Text>();
        Make("Score", canvas).AddComponent<Text>().text = "Score0";
        GameObject gm = Make("GM");
        gm.AddComponent<AudioSource>().clip = new AudioClip { name = "score" };
        TimeController clock = gm.AddComponent<TimeController>();
        clock.text = time;

        // At y -3 the player's 1x1 box is 2 units above the ground's centre, more than their
        // half-heights 0.5 + 0.5, so the two never report a collision.
        GameObject player = Make("Player", null, -3);
        // The player uses the same tag scheme as the waste, Type1 to Type4, starting as Type3.
        player.tag = "Type3";
        Player p = player.AddComponent<Player>();
        p.bodys = Arts("body");
        p.heads = Arts("head");
        // Body and Head get world heights -3 and -2.6, which become local offsets 0 and 0.4 under
        // the player at -3.
        p.body = Drawn("Body", player.transform, -3, p.bodys[0]).transform;
        p.head = Drawn("Head", player.transform, -2.6f, p.heads[0]).transform;
        player.AddComponent<PlayerController>();
        // Zero gravity scale keeps the stub physics from pulling the player down; only its
        // velocity, starting at zero, moves it.
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<BoxCollider2D>();
        // The ground spans x -5 to 5 and y -5.5 to -4.5, so a 1x1 piece of waste first touches it
        // once its centre falls below -4.
        Make("Ground", null, -5).AddComponent<BoxCollider2D>().size = new Vector2 { x = 10, y = 1 };

        RubbishHome home = Make("RubbishHome", null, 5).AddComponent<RubbishHome>();
        home.rubbish = new List<Transform>();
        for (int i = 1; i <= 4; i++)
        {
            // A prefab: built like a scene object, then taken out of the scene.
            GameObject waste = Drawn("Waste" + i, null, 0, Art("waste" + i));
            // Taking the prefab out of the roots keeps it out of Engine.Active, so it never falls,
            // collides or updates; Instantiate copies it back into the roots as a live clone.
            Engine.roots.Remove(waste.transform);
            waste.tag = "Type" + i;
            // The default gravity scale of 1 makes each clone fall at 9.81 units per second
            // squared.
            waste.AddComponent<Rigidbody2D>();
            waste.AddComponent<BoxCollider2D>();
            waste.AddComponent<Rubbish>();
            home.rubbish.Add(waste.transform);

            GetButtonChange bin = Make("Bin" + i).AddComponent<GetButtonChange>();
            bin.type = i;
            bin.player = player.transform;
        }
        // Left keeps the component's default speed while Right sets speed to 1.
        Make("Left").AddComponent<GetButtonMove>().player = player.transform;
        GetButtonMove right = Make("Right").AddComponent<GetButtonMove>();
        right.player = player.transform;
        right.speed = 1;

        Cloud cloud = Drawn("Cloud", null, 4, Art("cloud1")).AddComponent<Cloud>();
        // The cloud's script gets its own transform, the sprite it is drawn with as cloud1, and a
        // second sprite as cloud2.
        cloud.cloud = cloud.transform;
        cloud.cloud1 = cloud.GetComponent<SpriteRenderer>().sprite;
        cloud.cloud2 = Art("cloud2");

        // The End and Retry panels start inactive, and their children with them.
        clock.end = Make("End", null, 0, false).transform;
        Typed(gm, clock.end, "EndText", "Well sorted! The town is clean.");
        // The argument builds LoadScene2 on the End panel before Button runs, so Next calls that
        // component's loadScene.
        Button("Next", clock.end, clock.end.gameObject.AddComponent<LoadScene2>().loadScene);
        clock.restart = Make("Retry", null, 0, false).transform;
        Make("RetryScore", clock.restart).AddComponent<Text>();
        Button("Restart", clock.restart, clock.restart.gameObject.AddComponent<ReStart>().Clickedbtn);
    }

    static void Ending()
    {
        GameObject thanks = Make("Thanks");
        thanks.AddComponent<Text>().text = "Thank you for playing.";
        Button("Exit", null, thanks.AddComponent<Exit>().ExitGame);
    }

    public static void Command(string line)
    {
        // RemoveEmptyEntries lets repeated spaces pass and turns a blank line into an empty array,
        // which the empty case ignores.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Find searches only active objects in hierarchy order and returns the first match; with
        // one word the empty name finds nothing.
        GameObject target = GameObject.Find(w.Length > 1 ? w[1] : "");
        try
        {
            switch (w.Length == 0 ? "" : w[0])
            {
                case "": break;
                // Named throws for a missing object, and a found object without the component
                // gives null, so both end in the catch below with a message instead of ending the
                // loop.
                case "click": Named(target, w).GetComponent<Button>().onClick(); break;
                case "down": Named(target, w).GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData()); break;
                case "up": Named(target, w).GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData()); break;
                case "exit": Named(target, w).GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData()); break;
                // Keys are cleared at the end of every frame, so a queued key is seen by the
                // Update calls of the next frame only, run by a later wait.
                case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1])); break;
                // The axis value stays in force until the next axis command.
                case "axis": Input.horizontal = float.Parse(w[1]); break;
                case "screen": Screen.width = int.Parse(w[1]); Screen.height = int.Parse(w[2]); break;
                case "show": Show(); break;
                case "wait":
                    // Seconds become 0.02 s frames: wait 1 gives 50, wait 0.05 gives 2.5, rounded
                    // half to even down to 2; zero or negative gives none.
                    for (int i = (int)Math.Round(double.Parse(w[1]) / 0.02); i > 0 && !Engine.quit; i--)
                    {
                        Engine.Frame(0.02f);
                    }
                    break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            // GetBaseException reports the innermost cause, such as the error thrown inside a
            // script method that Frame called by reflection, rather than its wrapper.
            Console.WriteLine("cannot " + line + ": " + e.GetBaseException().Message);
        }
    }

    static GameObject Named(GameObject target, string[] w)
    {
        return target ?? throw new ArgumentException("no active object named " + w[1]);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        // Active yields parents before their children and skips inactive subtrees, so the listing
        // matches what Find can reach.
        foreach (GameObject o in Engine.Active())
        {
            Vector3 p = o.transform.position;
            // Positions print with at most two decimals, so -2.6 shows as -2.6 rather than its
            // float rounding.
            string s = $"{o.name} {p.x:0.##} {p.y:0.##} {o.tag} {o.layer}";
            // Each part is appended only when the object has that component, and a null sprite
            // prints as an empty name.
            s += o.GetComponent<Text>() is Text t ? $" text \"{t.text}\"" : "";
            s += o.GetComponent<SpriteRenderer>() is SpriteRenderer r ? $" sprite {r.sprite?.name}" : "";
            s += o.GetComponent<Image>() is Image i ? $" sprite {i.sprite?.name} alpha {i.color.a:0.##}" : "";
            s += o.GetComponent<AudioSource>() is AudioSource a ? $" volume {a.volume}" : "";
            s += o.GetComponent<Camera>() is Camera c ? $" size {c.orthographicSize}" : "";
            Console.WriteLine(s);
        }
    }
}
