// The start: a console host that does the engine's part for the game's scripts. It builds each
// scene's objects when that scene loads, runs the frames, feeds the player's touches and plays the
// other players and services, on the stand-ins of stubs/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class Host
{
    /// <summary>
    /// One frame advances game time by this many seconds, so "wait 1" runs Math.Round(1 / 0.02) =
    /// 50 frames and "wait 0.5" runs 25.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// Suffixes used by Fill: a List&lt;GameObject&gt; field other than RoomsPlayersPrefabs gets
    /// one prefab per entry, six in all, in this order.
    /// </summary>
    static readonly string[] Teams = { "RD", "GN", "BL", "YL", "BK", "WT" };

    /// <summary>
    /// Console output is redirected before anything is logged. The invariant culture makes
    /// float.Parse and the printed numbers use a dot whatever the machine's settings. Engine.Reset
    /// clears the static state of the engine, PlayerPrefs, the room server and the sign-in service,
    /// so each Host starts fresh. sceneBuilder must be set before Load, because Load calls it to
    /// build the "Logo" scene.
    /// </summary>
    public Host(TextWriter output)
    {
        Console.SetOut(output);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Engine.sceneBuilder = Build;
        Engine.Load("Logo");
    }

    // Runs one command; false once the program ends.
    public bool Run(string line)
    {
        // Quoted text stays one argument, so names with spaces can be given. An empty or blank
        // line runs no frame.
        List<string> a = Split(line);
        if (a.Count == 0)
            return true;
        Debug.Log("> " + line.Trim());
        try
        {
            // Commands that change input or state break out of the switch and then run one frame
            // at the end, so the scripts react to them. Commands that only print return early and
            // leave game time unchanged.
            switch (a[0])
            {
                case "wait":
                    // Stops as soon as a script calls Application.Quit, and the false return then
                    // ends the program.
                    for (int n = (int)Math.Round(float.Parse(a[1]) / Step); n > 0 && !Engine.quit; n--)
                        Frame();
                    return !Engine.quit;
                case "tap":
                    // A missing object, or one without a Collider, is reported and costs no frame.
                    // Otherwise the touch is seen only by the frame run below, since Frame clears
                    // it.
                    Collider target = Find(a[1])?.GetComponent<Collider>();
                    if (target == null)
                    {
                        Debug.Log("nothing to tap named " + a[1]);
                        return true;
                    }
                    Engine.touched = target;
                    break;
                case "type":
                    // A name with no object gives a NullReferenceException here, which the catch
                    // below prints. Typing the same text twice fires onValueChanged only once.
                    Find(a[1]).GetComponent<InputField>().text = a[2];
                    break;
                case "slide":
                    // A Slider is tried first, then a Scrollbar. Either setter calls its
                    // onValueChanged listeners at once, before the frame runs.
                    Slider slider = Find(a[1]).GetComponent<Slider>();
                    if (slider != null)
                        slider.value = float.Parse(a[2]);
                    else
                        Find(a[1]).GetComponent<Scrollbar>().value = float.Parse(a[2]);
                    break;
                case "toggle":
                    // Any word other than "on" turns the toggle off.
                    Find(a[1]).GetComponent<Toggle>().isOn = a[2] == "on";
                    break;
                case "click":
                    // The button number holds for one frame, so GetMouseButtonDown(n) is true in
                    // exactly that frame.
                    Engine.mouseButton = int.Parse(a[1]);
                    break;
                case "key":
                    Engine.key = a[1];
                    break;
                case "anim":
                    Find(a[1]).GetComponent<Animator>().Play(a[2]);
                    break;
                case "show":
                    Show(Find(a[1]));
                    return true;
                case "list":
                    // Matches by name prefix among active objects only; list "" with empty quotes
                    // lists every one of them.
                    foreach (GameObject o in Engine.sceneObjects.Where(o => o.name.StartsWith(a[1])))
                        Debug.Log(o.name + " [" + o.tag + "] " + o.transform.position);
                    return true;
                case "camera":
                    Debug.Log("camera " + Camera.main.transform.position);
                    return true;
                case "scene":
                    // Only marks the scene as pending. The frame run after the switch builds it at
                    // its end, so the old scene's scripts still get that frame's Update.
                    SceneManager.LoadScene(a[1]);
                    break;
                case "signin":
                    // Takes effect when a script next calls Authenticate; setting the account does
                    // not sign anyone in by itself.
                    PlayGamesPlatform.account = a[1];
                    break;
                case "room":
                    // The arguments are the room name, the maximum players and how many other
                    // players already sit in it. A maximum above 255 fails in byte.Parse and is
                    // printed.
                    PhotonServer.AddRoom(a[1], byte.Parse(a[2]), int.Parse(a[3]));
                    break;
                case "join":
                    // Adds another player with that nickname to the room the local player is in.
                    // It fails outside a room or when the room is full.
                    if (!PhotonServer.Join(a[1]))
                        Debug.Log("no room with space to join");
                    break;
                case "leave":
                    if (!PhotonServer.Leave(a[1]))
                        Debug.Log(a[1] + " is not in the room");
                    break;
                case "rpc":
                    // The call goes to the first active object with a PhotonView; with none, First
                    // throws and the catch prints it. An exception inside the RPC method itself is
                    // printed by Engine.Report instead, and the frame still runs.
                    PhotonView view = Engine.sceneObjects.Select(o => o.GetComponent<PhotonView>()).First(v => v != null);
                    // Words after the method name become arguments through Argument. For example,
                    // "rpc Move 3 (1,2,0)" passes an int 3 and a Vector3.
                    view.Receive(a[1], a.Skip(2).Select(Argument).ToArray());
                    break;
                case "drop":
                    PhotonServer.Drop();
                    break;
                case "quit":
                    return false;
                default:
                    Debug.Log("unknown command " + a[0]);
                    return true;
            }
        }
        catch (Exception e)
        {
            // The message names the command and its first argument. A command missing its argument
            // gives an index error printed under the command's name alone.
            Debug.Log(a[0] + " " + (a.Count > 1 ? a[1] : "") + ": " + e.Message);
            return true;
        }
        Frame();
        return !Engine.quit;
    }

    /// <summary>
    /// Network callbacks queued since the last frame run first, so scripts see them in this frame's
    /// Update. The one-frame inputs are cleared afterwards, so each tap, click or key is seen
    /// exactly once.
    /// </summary>
    void Frame()
    {
        PhotonServer.Dispatch();
        Engine.Frame(Step);
        Engine.touched = null;
        Engine.mouseButton = -1;
        Engine.key = null;
    }

    static GameObject Find(string name)
    {
        // The name is tried before the tag, and both look only at active objects, so an inactive
        // object can't be tapped or shown.
        return GameObject.Find(name) ?? GameObject.FindWithTag(name);
    }

    /// <summary>
    /// Splitting on quote marks puts quoted text at the odd positions, where it is kept whole,
    /// while the rest is split on spaces. For example, type "Player Name" "New Name" gives type,
    /// Player Name and New Name. An unclosed quote takes the text to the end as one word.
    /// </summary>
    static List<string> Split(string line)
    {
        string[] words = line.Trim().Split('"');
        List<string> result = new List<string>();
        for (int i = 0; i < words.Length; i++)
            if (i % 2 == 1)
                result.Add(words[i]);
            else
                result.AddRange(words[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
        return result;
    }

    /// <summary>
    /// The int test comes first, so "1" is always an int, and a number with a point such as 1.5
    /// stays a string. A vector must be written without spaces, as "(1,2,0)", or be quoted, and it
    /// needs three parts.
    /// </summary>
    static object Argument(string s)
    {
        int i;
        if (int.TryParse(s, out i))
            return i;
        if (s == "true" || s == "false")
            return s == "true";
        if (s.StartsWith("("))
        {
            float[] v = s.Trim('(', ')').Split(',').Select(float.Parse).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        return s;
    }

    static string Text(object o)
    {
        // Bools print in lower case, the same words the commands take; other values use the
        // invariant culture.
        return o is bool ? ((bool)o ? "true" : "false") : Convert.ToString(o, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A null object throws on its transform, and the catch in Run prints it. Each component type
    /// listed here gets one line, and components of other types print nothing.
    /// </summary>
    static void Show(GameObject o)
    {
        Transform t = o.transform;
        Debug.Log(o.name + " [" + o.tag + "] position " + t.position + " local " + t.localPosition + " angles " + t.localEulerAngles + " scale " + t.localScale);
        foreach (Component c in o.GetComponents<Component>())
        {
            if (c is Text)
                Debug.Log("  Text \"" + ((Text)c).text + "\" size " + ((Text)c).fontSize);
            else if (c is Image)
                Debug.Log("  Image enabled " + Text(((Image)c).enabled) + " colour " + ((Image)c).color);
            else if (c is SpriteRenderer)
                Debug.Log("  SpriteRenderer enabled " + Text(((SpriteRenderer)c).enabled) + " colour " + ((SpriteRenderer)c).color);
            else if (c is Animator)
                Debug.Log("  Animator " + string.Join(" ", ((Animator)c).parameters.Select(p => p.Key + "=" + Text(p.Value))) + " state \"" + ((Animator)c).state + "\"");
            else if (c is Slider)
                Debug.Log("  Slider " + Text(((Slider)c).value));
            else if (c is Scrollbar)
                Debug.Log("  Scrollbar " + Text(((Scrollbar)c).value));
            else if (c is InputField)
                Debug.Log("  InputField \"" + ((InputField)c).text + "\"");
            else if (c is Toggle)
                Debug.Log("  Toggle " + (((Toggle)c).isOn ? "on" : "off"));
            else if (c is AudioSource)
                Debug.Log("  AudioSource volume " + Text(((AudioSource)c).volume) + " played " + ((AudioSource)c).timesPlayed);
        }
    }

    // Builds the objects the scripts of that scene look up, as the engine would load the scene.
    static void Build(string scene)
    {
        // The camera is made first in every scene and tagged MainCamera so that Camera.main finds
        // it.
        Make("Main Camera", "MainCamera", typeof(Camera)).transform.position = new Vector3(0, 0, -14.07f);
        // An unknown scene name builds the camera alone.
        switch (scene)
        {
            case "Logo":
                // The tag is set after Script has made the object, so it can be found by the tag
                // as well as by the name.
                Script<CC1_Logo>("CC1_Logo").tag = "CCLogo";
                GameObject studio = Make("DH_Logo", "Untagged", typeof(VideoPlayer));
                Fill(studio.AddComponent<DH_Logo>());
                break;
            case "Main Menu":
                Script<Main_Menu>("Main_Menu");
                // Visabilty, created by Fill as "Connection.Visabilty" when it was null, starts
                // on.
                Script<Connection>("Connection").Visabilty.isOn = true;
                Make("Content1");
                // With tagged false the objects keep the tag Untagged and are found by name only.
                // With true, each is also tagged with its own name, for scripts that call
                // FindWithTag.
                Many(new[] { "Menu Parent", "Score Text", "Player Name", "Watch Tutorial" }, false, typeof(Animator));
                Many(new[] { "Number of Players Options", "Scores Menu", "coming soon" }, false, typeof(Animator), typeof(Collider));
                Many(new[] { "SettingsMenu", "EffectsSlider", "MusicSlider", "BackButton_Settings" }, true, typeof(Animator));
                Many(new[] { "Refresh", "Random", "No", "Yes", "Start", "Join", "Settings", "BackButton Music Settings", "Host", "Google Connect", "Score", "BackButton (2)", "Quit", "Tutorial", "Store", "Leaderboard", "Rate us", "JoinButton", "BackButton (1)" }, false, typeof(Collider));
                Many(new[] { "Cancel", "2P", "3P", "4P", "6P" }, true, typeof(Collider));
                Make("Create", "Create_Room", typeof(Collider));
                break;
            case "Chinese Checkers":
            case "Tutorial":
                // Both scenes share the objects made after this if/else; only this first part
                // differs.
                if (scene == "Tutorial")
                {
                    Script<Tutorial>("Tutorial");
                    Many(new[] { "BackButton_Settings" }, true, typeof(Collider));
                    Many(new[] { "Top Eyebrow", "Bottom Lip", "Left Eye", "Right Eye" }, true, typeof(Animator));
                }
                else
                {
                    // The PhotonView on the same object lets the rpc command and
                    // PhotonView.Receive reach the BoardManager's [PunRPC] methods.
                    Fill(Make("BoardManager", "Untagged", typeof(PhotonView)).AddComponent<BoardManager>());
                    Many(new[] { "Silver", "Bronze" }, true);
                    Make("Rotating Scene");
                    Many(new[] { "Main Menu", "Leave Game" }, true, typeof(Collider));
                    // Makes Winner 1 to Winner 6, each with a Text.
                    Many(Enumerable.Range(1, 6).Select(i => "Winner " + i).ToArray(), false, typeof(Text));
                }
                Make("Glow", "Glow", typeof(Renderer), typeof(UV));
                Many(new[] { "Confirm", "Undo", "Redo", "x", "Game Settings" }, true, typeof(Collider));
                Many(new[] { "SettingsMenu", "Leave" }, true, typeof(Animator), typeof(Collider));
                Many(new[] { "EffectsSlider", "MusicSlider" }, true, typeof(Animator));
                Many(new[] { "Red", "Green", "Blue", "Yellow", "Black", "White" }.Select(c => c + " Player").ToArray(), true);
                break;
            case "TEST":
                Script<TEST>("TEST");
                break;
        }
    }

    static GameObject Make(string name, string tag = "Untagged", params Type[] components)
    {
        // The GameObject constructor adds the object to the scene list. While Engine.Load is
        // building, AddComponent calls no Awake; Load awakens everything once the build is done.
        GameObject o = new GameObject(name) { tag = tag };
        foreach (Type t in components)
            o.AddComponent(t);
        return o;
    }

    static void Many(string[] names, bool tagged, params Type[] components)
    {
        foreach (string name in names)
            Make(name, tagged ? name : "Untagged", components);
    }

    static T Script<T>(string name) where T : MonoBehaviour
    {
        // Fill runs before any Awake when the script is made during a scene build, so Awake
        // already sees the filled fields.
        return Fill(Make(name).AddComponent<T>());
    }

    // Fills each public field the Inspector would, with an object named Class.Field.
    static T Fill<T>(T script) where T : MonoBehaviour
    {
        // Only public instance fields that are still null are filled, so a field a script sets in
        // its initializer keeps its value. Fields of types not listed below stay null.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
        {
            // For example, a Text field Label of Main_Menu becomes an object named
            // "Main_Menu.Label" holding a Text.
            string name = typeof(T).Name + "." + f.Name;
            if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(script, Make(name, "Untagged", f.FieldType).GetComponent(f.FieldType));
            else if (f.FieldType == typeof(GameObject))
                f.SetValue(script, f.Name.EndsWith("Prefab") ? Engine.Prefab(Make(name, "Untagged", typeof(Collider))) : Make(name, "Untagged", typeof(SpriteRenderer)));
            else if (f.FieldType == typeof(VideoClip))
                f.SetValue(script, new VideoClip { name = name, length = 3 });
            else if (f.FieldType == typeof(List<GameObject>))
                f.SetValue(script, f.Name == "RoomsPlayersPrefabs" ? new[] { 2, 3, 4, 6 }.Select(n => RoomEntry(name, n)).ToList()
                    : Teams.Select(team => Engine.Prefab(Make(name + " " + team, "Untagged", typeof(Collider)))).ToList());
        }
        return script;
    }

    static GameObject RoomEntry(string name, int size)
    {
        GameObject entry = Make(name + " " + size + "P", "Untagged", typeof(Collider));
        // The children are parented to the entry so that Prefab below takes them out of the scene
        // with it, and Instantiate clones them along with it.
        Make("RoomNames", "Untagged", typeof(Text)).transform.SetParent(entry.transform);
        Make("Player Count", "Untagged", typeof(Text)).transform.SetParent(entry.transform);
        Make("Halo", "Untagged", typeof(Image)).transform.SetParent(entry.transform);
        return Engine.Prefab(entry);
    }
}
