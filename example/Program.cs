// The host: builds the scenes and resources in code, boots to Title as the device would and plays commands.
// Commands, one a line (stdin or the file named as argument; blank lines and # lines skipped):
//   wait SECONDS           runs SECONDS / Time.deltaTime frames
//   click NAME[#N]         invokes onClick of the active Button on the live object NAME (the N-th one, 1-based,
//                          in creation order, e.g. "click Stage Button(Clone)#12" for stage 12), then one frame
//   hold NAME[#N] SECONDS  a finger held on that button: OnPointerDown on its RepeatButton, frames for SECONDS,
//                          OnPointerUp, then the click (a release over the button clicks it)
//   tap X Y                touch at (X, Y) pixels, y up: Began one frame, Ended the next
//   drag X0 Y0 X1 Y1 SECONDS   Began, Moved each frame over SECONDS, Ended
//   tilt X Y Z             sets Input.acceleration
//   show                   prints the loaded scenes, each active Text as `name (x, y): text`, each active Image
//                          that has a sprite as `name (x, y): [sprite]` and each active NumberCounter's digits
//                          (Texts at x >= 2000 are skipped: the game hides its debug panels by moving them there;
//                          so are Texts drawn over by a later sibling's Image of a set size, as a front debug page)
//   activate NAME          sets the inactive objects NAME active, as a developer ticks them in the editor (debug log panel)
//   quit                   OnApplicationQuit, PlayerPrefs saved; also done at the end of input
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        Menus.Register();
        DebugCanvas.Register();
        GameScene.Register();
        Stages.Register();
        Host.Boot("Title", typeof(AppManager).Assembly);
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try { Run(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("error: bad command: " + line); }
        }
        Host.Quit();
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Frames(float seconds)
    {
        int n = (int)Math.Round(seconds / Time.deltaTime);
        for (int i = 0; i < n; i++) Host.Frame();
    }

    static void Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "wait": Frames(F(w[1])); break;
            case "click": Click(line.Substring(5).Trim()); break;
            case "hold":
                float held = F(w[w.Length - 1]);
                Click(line.Substring(4, line.LastIndexOf(' ') - 4).Trim(), held);
                break;
            case "tap":
                Host.SetTouch(F(w[1]), F(w[2]), TouchPhase.Began); Host.Frame();
                Host.SetTouch(F(w[1]), F(w[2]), TouchPhase.Ended); Host.Frame();
                Host.ClearTouch();
                break;
            case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), F(w[5])); break;
            case "tilt": Host.SetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
            case "show": Show(); break;
            case "activate": foreach (GameObject g in Host.LiveObjects.Where(g => g.name == line.Substring(8).Trim()).ToList()) g.SetActive(true); break;
            default: Console.WriteLine("error: unknown command: " + line); break;
        }
    }

    static void Click(string name, float held = 0)
    {
        int n = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        else n = 1;
        Button b = Host.LiveObjects
            .Where(g => g.name == name && g.activeInHierarchy)
            .Select(g => g.GetComponent<Button>())
            .Where(c => c != null && c.enabled)
            .Skip(n - 1).FirstOrDefault();
        if (b == null) { Console.WriteLine("error: no active button " + name + (n > 1 ? "#" + n : "")); return; }
        if (!b.interactable) { Console.WriteLine("error: button " + name + " is not interactable"); return; }
        RepeatButton r = b.GetComponent<RepeatButton>();
        if (r != null) r.OnPointerDown();
        Frames(held);
        if (r != null) r.OnPointerUp();
        try { b.onClick.Invoke(); }
        catch (Exception e) { Console.WriteLine("ERROR: " + e); }
        Host.Frame();
    }

    static void Drag(float x0, float y0, float x1, float y1, float seconds)
    {
        Host.SetTouch(x0, y0, TouchPhase.Began); Host.Frame();
        int n = (int)Math.Round(seconds / Time.deltaTime);
        float px = x0, py = y0;
        for (int i = 1; i <= n; i++)
        {
            float x = x0 + (x1 - x0) * i / n, y = y0 + (y1 - y0) * i / n;
            Host.SetTouch(x, y, x == px && y == py ? TouchPhase.Stationary : TouchPhase.Moved); Host.Frame();
            px = x; py = y;
        }
        Host.SetTouch(x1, y1, TouchPhase.Ended); Host.Frame();
        Host.ClearTouch();
    }

    static bool Covered(Transform t, Vector3 p)
    {
        for (; t.parent != null; t = t.parent)
            for (int i = t.parent.childCount - 1; t.parent.GetChild(i) != t; i--)
            {
                RectTransform r = t.parent.GetChild(i) as RectTransform;
                if (r != null && r.gameObject.activeInHierarchy && r.GetComponent<Image>() != null
                    && Math.Abs(p.x - r.position.x) * 2 < r.sizeDelta.x && Math.Abs(p.y - r.position.y) * 2 < r.sizeDelta.y) return true;
            }
        return false;
    }

    static void Show()
    {
        Console.WriteLine("scenes: " + string.Join(", ", Host.LoadedScenes));
        foreach (GameObject g in Host.LiveObjects.ToList())
        {
            Text t = g.activeInHierarchy ? g.GetComponent<Text>() : null;
            if (t == null || !t.enabled) continue;
            Vector3 p = g.transform.position;
            if (p.x >= 2000 || Covered(g.transform, p)) continue;
            Console.WriteLine(g.name + " (" + Math.Round(p.x) + ", " + Math.Round(p.y) + "): " + t.text.Replace("\n", "\\n"));
        }
        foreach (GameObject g in Host.LiveObjects.Where(x => x.activeInHierarchy).ToList())
        {
            Image i = g.GetComponent<Image>();
            Vector3 p = g.transform.position;
            if (i != null && i.enabled && i.sprite != null && p.x < 2000)
                Console.WriteLine(g.name + " (" + Math.Round(p.x) + ", " + Math.Round(p.y) + "): [" + i.sprite.name + "]");
        }
        foreach (NumberCounter c in Host.LiveObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<NumberCounter>()).Where(c => c != null).ToList())
            Console.WriteLine(c.name + ": " + string.Concat(c.transform.Cast<Transform>().Select(d => d.GetComponent<Image>()).Where(i => i.color.a > 0).Select(i => i.sprite == null ? "-" : i.sprite.name.Substring(8))));
    }
}
