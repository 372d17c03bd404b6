// Does Unity's part for the game: builds the scene, runs the frame loop and passes the player's input,
// read as commands from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The game runs on a stack of 1 MB, as Unity's main thread has on Windows.
        var t = new Thread(() => Run(Console.In, Console.Out), 1024 * 1024);
        t.Start();
        t.Join();
    }

    public static void Run(TextReader input, TextWriter output)
    {
        // The PERSISTENT_DATA_PATH environment variable replaces Application.persistentDataPath
        // only when it is set and not empty; otherwise the default stays.
        string data = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        if (!string.IsNullOrEmpty(data)) Application.persistentDataPath = data;
        // The scene must exist before the first command, because Find, At and Show walk
        // Engine.roots and every frame runs the scripts built here.
        Scene.Build();
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null) Execute(line, output);
        // The flush runs both when input ends and when a frame sets Engine.quit, so output written
        // so far is not lost in the writer's buffer.
        output.Flush();
    }

    /// <summary>One command line; blank lines and lines starting with # are skipped.</summary>
    public static void Execute(string line, TextWriter output)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        // Empty entries are dropped, so runs of spaces still give one word each and a[0] is the
        // command; a missing argument or a word that does not parse throws.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a[0])
        {
            case "frames": Frames(int.Parse(a[1])); break;
            case "key":
                var k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
                // The key goes into both sets before the frames run: held stays for all n frames,
                // while Frames clears down after the first one, so "key Space 3" shows a press on
                // frame 1 and a held key on frames 1 to 3.
                Input.held.Add(k);
                Input.down.Add(k);
                Frames(a.Length > 2 ? int.Parse(a[2]) : 1);
                Input.held.Remove(k);
                break;
            case "mouse": Input.mousePosition = new Vector3(F(a[1]), F(a[2]), 0); break;
            // The path is taken from the raw line after "at" rather than from a[1], so names with
            // spaces such as "row 0" in "eqLeft/main/row 0/slot 1" reach Find whole.
            case "at": Input.mousePosition = At(Find(line.Substring(3).Trim())); break;
            case "cell":
                int x = int.Parse(a[1]), z = int.Parse(a[2]);
                // A cell is 8 world units wide, and the point aimed at is 4 above the ground
                // height; cell 40 37 aims at (320, h + 4, 296).
                Input.mousePosition = ToScreen(new Vector3(x * 8, terrainMaker.getH(x, z) + 4, z * 8));
                break;
            case "down": Input.mouseButton = true; break;
            case "up": Input.mouseButton = false; break;
            // The button is down for one frame and up for the next, so scripts see both the press
            // and the release.
            case "tap": Input.mouseButton = true; Frames(1); Input.mouseButton = false; Frames(1); break;
            // Every word from the fourth on is joined back with single spaces into one argument;
            // with only three words the method is called with no argument.
            case "button": Button(Find(a[1]), a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null); break;
            case "show": Show(output); break;
            default: output.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Frames(int n)
    {
        // If a frame sets Engine.quit, the loop stops early and the rest of the n frames are not
        // run.
        for (int i = 0; i < n && !Engine.quit; i++)
        {
            Engine.Frame();
            // down holds presses for one frame only; without this clear, a key press would repeat
            // on every later frame.
            Input.down.Clear();
        }
    }

    /// <summary>A scene object by path, active or not; "name#2" is the second sibling of that name.</summary>
    public static GameObject Find(string path)
    {
        IEnumerable<GameObject> level = Engine.roots;
        GameObject found = null;
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int nth = 1, hash = part.LastIndexOf('#');
            // Only a '#' after the first character splits a part, so "slot#2" means the second
            // sibling named "slot", while a name that starts with '#' is matched as written.
            if (hash > 0) { name = part.Substring(0, hash); nth = int.Parse(part.Substring(hash + 1)); }
            // g is tested the Unity way, so null or destroyed objects are passed over, and
            // Skip(nth - 1) picks the nth match in sibling order.
            found = level.Where(g => g && g.name == name).Skip(nth - 1).FirstOrDefault();
            if (found == null) throw new ArgumentException("no object at " + path);
            // The next part is searched only among the children of this match, so
            // "canvas/eqLeft/main" walks down one level per part.
            level = found.transform.Cast<Transform>().Select(t => t.gameObject);
        }
        return found;
    }

    /// <summary>Where an object is on the screen: a UI object's rect centre, or where a world object is drawn.</summary>
    static Vector3 At(GameObject g)
    {
        if (g.transform is RectTransform rt)
        {
            Rect r = rt.rect;
            // The rect's centre, measured from the pivot, is added to the pivot's position, giving
            // the point a click at the middle of the object lands on.
            return rt.position + new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
        }
        return ToScreen(g.transform.position);
    }

    static Vector3 ToScreen(Vector3 p)
    {
        Camera c = Camera.main;
        Quaternion q = c.transform.rotation;
        Vector3 d = p - c.transform.position;
        // d is expressed in the camera's own axes: x to its right, y up, z the depth along its
        // view.
        float x = Vector3.Dot(d, q * Vector3.right), y = Vector3.Dot(d, q * Vector3.up), z = Vector3.Dot(d, q * Vector3.forward);
        float t = (float)Math.Tan(c.fieldOfView * Math.PI / 360), aspect = Screen.width / (float)Screen.height;
        // This is a pinhole projection. Dividing by depth and by the tangent of half the vertical
        // field of view maps the view to -1..1, and (v + 1) / 2 scales that to pixels. A point
        // straight ahead gives (400, 300) on an 800 by 600 screen.
        return new Vector3((x / z / (t * aspect) + 1) / 2 * Screen.width, (y / z / t + 1) / 2 * Screen.height, 0);
    }

    /// <summary>What a UI button's click does: METHOD called on the object's components, the way SendMessage does.</summary>
    static void Button(GameObject g, string method, string arg)
    {
        // The argument is typed by the first parse that succeeds: int, then float, then bool, else
        // the string. "3" gives int 3, "0.5" a float, "true" a bool.
        object v = int.TryParse(arg, out int i) ? i : float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f
            : bool.TryParse(arg, out bool b) ? b : (object)arg;
        // Any exception from the call is written to standard error, so one failing handler does
        // not end the command loop.
        try
        {
            if (arg == null) g.SendMessage(method);
            else g.SendMessage(method, v);
        }
        catch (Exception e) { Console.Error.WriteLine(e); }
    }

    /// <summary>
    /// Rounding to two decimals with the invariant culture keeps the output the same from run to
    /// run and across locales.
    /// </summary>
    static string N(float f) { return Math.Round(f, 2).ToString(CultureInfo.InvariantCulture); }

    /// <summary>
    /// The result is built from the root down in the same slash form Find takes, but without "#n",
    /// so siblings with the same name give the same path.
    /// </summary>
    static string PathOf(Transform t) { return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name; }

    /// <summary>The screen as text: every active Text and TextMesh, the player, and every other character.</summary>
    public static void Show(TextWriter o)
    {
        var chars = new List<characterWalking>();
        // Roots go in reversed and children are pushed reversed, so pops come out depth first in
        // scene order.
        var stack = new Stack<GameObject>(Enumerable.Reverse(Engine.roots));
        while (stack.Count > 0)
        {
            GameObject g = stack.Pop();
            // An inactive object is skipped along with its whole subtree, because its children are
            // never pushed.
            if (!g || !g.activeSelf) continue;
            Text text = g.GetComponent<Text>();
            // Newlines are escaped so each UI text stays on one output line; TextMesh text is
            // written as it is.
            if (text != null && text.enabled) o.WriteLine("text " + PathOf(g.transform) + " = " + text.text.Replace("\n", "\\n"));
            TextMesh mesh = g.GetComponent<TextMesh>();
            if (mesh != null) o.WriteLine("text " + PathOf(g.transform) + " = " + mesh.text);
            characterWalking cw = g.GetComponent<characterWalking>();
            if (cw != null) chars.Add(cw);
            foreach (Transform c in g.transform.Cast<Transform>().Reverse()) stack.Push(c.gameObject);
        }
        // The player lines come first, then the other characters in traversal order.
        foreach (characterWalking cw in chars)
        {
            var s = cw.statistics;
            if (cw.isPlayer)
                o.WriteLine("player x=" + cw.characterX + " z=" + cw.characterZ + " h=" + cw.characterH + " hp=" + N(s.HP) + "/" + N(s.maxHP)
                    + " mp=" + N(s.MP) + "/" + N(s.maxMP) + " level=" + cw.baseStatistics.level + " xp=" + s.XP + "/" + s.XP2LvlUp
                    + " mode=" + cw.mode + " paused=" + globalVariables.paused + " weapon=" + (cw.selectedWeapon == null ? "none" : cw.selectedWeapon.held.name));
        }
        foreach (characterWalking cw in chars)
            if (!cw.isPlayer)
                o.WriteLine("char " + cw.gameObject.name + " tag=" + cw.tag + " x=" + cw.characterX + " z=" + cw.characterZ
                    + " hp=" + N(cw.statistics.HP) + "/" + N(cw.statistics.maxHP) + " dying=" + cw.dieTicks);
        o.Flush();
    }
}
