// The example host: does the engine's part for the game's scripts (starts a scene, ticks frames,
// passes a user's taps, typed one command a line) and, in payments mode, acts as the game that
// calls CheckPaymentsUtils. It holds no game logic.
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using CheckPaymentsUtils;
using GoogleMobileAds.Api;
using UnityEngine;

public static class Program
{
    const string Usage = "usage: Example.exe Level_<id> ua|ru | Select_Menu | Global_Map | inventory | sandbox | payments";

    /// <summary>
    /// Returns 2 after printing the usage when no argument is given or Scenes.Start rejects the
    /// scene name. Otherwise it reads one command per line until input ends or "quit" is typed,
    /// then calls Host.Quit and returns 0.
    /// </summary>
    public static int Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Host.Reset();
        // Payments mode is chosen only when the first argument is exactly "payments". In that mode
        // no scene is started and any further arguments are ignored.
        bool payments = args.Length > 0 && args[0] == "payments";
        if (payments)
        {
            // The handlers are added once, before the first command is read. Each check result
            // prints "done" or "fail", followed by the status, id and product that Message
            // formats.
            PaymentsCheckManager.isPaymentDoneEvent += m => Console.WriteLine("done " + Message(m));
            PaymentsCheckManager.isPaymentFailEvent += m => Console.WriteLine("fail " + Message(m));
        }
        else if (args.Length == 0 || !Scenes.Start(args[0], args.Length > 1 ? args[1] : "ua"))
        {
            Console.WriteLine(Usage);
            return 2;
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Dropping empty entries keeps repeated spaces from producing empty words, and a blank
            // line yields no words and is skipped.
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            // A bad number or a missing word is reported for that line and the loop goes on. A
            // missing word shows up as IndexOutOfRangeException from w[1] or w[2]. Any other
            // exception leaves Main.
            try { Command(w, payments); }
            catch (FormatException) { Console.WriteLine("bad number in: " + line); }
            catch (IndexOutOfRangeException) { Console.WriteLine("missing argument in: " + line); }
        }
        Host.Quit();
        return 0;
    }

    /// <summary>
    /// Commands that change state (click, gui, press, move, release, init) break out of the switch
    /// so that one Host.Frame runs after them. wait, show, google, ios, unchecked, unknown words
    /// and a click on a missing object return without that extra frame.
    /// </summary>
    static void Command(string[] w, bool payments)
    {
        switch (w[0])
        {
            case "wait":
                // "wait 1.5" advances game time by 1.5 through Host.Run. In payments mode it also
                // blocks the real thread for the same time: 1.5 becomes 1500 ms.
                float s = Number(w[1]);
                Host.Run(s);
                if (payments) Thread.Sleep((int)(s * 1000));
                return;
            case "click":
                // The word is a path such as "Menu/menu_obj/b_Restart". OnClick is sent to that
                // object as a tap would send it.
                GameObject g = GameObject.Find(w[1]);
                if (g == null) { Console.WriteLine("no object at " + w[1]); return; }
                g.SendMessage("OnClick");
                break;
            case "gui": Host.ClickGUI(Number(w[1]), Number(w[2])); break;
            // press and move make the same call with the button held down; release sends the
            // position with the button up.
            case "press":
            case "move": Host.SetMouse(true, Number(w[1]), Number(w[2])); break;
            case "release": Host.SetMouse(false, Number(w[1]), Number(w[2])); break;
            case "show":
                // Given a path, the object's subtree is printed. The text before the last '/' is
                // passed as the parent so printed paths stay full: "Map/Tower_UA" prints
                // "Map/Tower_UA/Base_Sprite". Without a '/', the parent is null.
                if (w.Length > 1)
                {
                    GameObject at = GameObject.Find(w[1]);
                    if (at == null) Console.WriteLine("no object at " + w[1]);
                    else Show(at, w[1].Contains("/") ? w[1].Substring(0, w[1].LastIndexOf('/')) : null);
                    return;
                }
                // Without a path, the output is the scene name and game time with two decimals,
                // then every root tree, the live banners and the item held on the cursor.
                Console.WriteLine("scene " + Application.loadedLevelName + " time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
                foreach (GameObject root in Host.Roots()) Show(root, null);
                foreach (BannerView b in BannerView.Live) Console.WriteLine("banner " + b.AdUnitId + " " + b.Position + " loaded=" + b.IsLoaded + " shown=" + b.IsShown);
                if (UIItemSlot.held != null) Console.WriteLine("held " + UIItemSlot.held.baseItem.name);
                return;
            // The "when payments" guards send these words to default outside payments mode. A
            // missing argument is passed as "" through Arg.
            case "init" when payments: PaymentsCheckManager.Init(Arg(w, 1), Arg(w, 2)); Console.WriteLine("IsInit " + PaymentsCheckManager.IsInit); break;
            // The count defaults to 1. A count that is not an integer throws FormatException,
            // which Main reports. Sent prints nothing when the returned id is empty.
            case "google" when payments: Sent(PaymentsCheckManager.AddGooglePay(Arg(w, 1), Arg(w, 2), w.Length > 3 ? int.Parse(w[3]) : 1)); return;
            case "ios" when payments: Sent(PaymentsCheckManager.AddIOSPay(Arg(w, 1), Arg(w, 2), w.Length > 3 ? int.Parse(w[3]) : 1)); return;
            case "unchecked" when payments:
                foreach (var p in PaymentsCheckManager.GetNoCkeckPayment()) Console.WriteLine("unchecked id=" + p.Key + " product=" + p.Value);
                Console.WriteLine("count " + PaymentsCheckManager.GetCountOfUntestedPayments);
                return;
            default: Console.WriteLine("unknown command: " + string.Join(" ", w)); return;
        }
        Host.Frame();
    }

    /// <summary>
    /// Up to four decimals, trailing zeros dropped, invariant culture: (1.5, 0, 0) prints "(1.5, 0,
    /// 0)".
    /// </summary>
    static string V(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.####}, {1:0.####}, {2:0.####})", v.x, v.y, v.z); }
    /// <summary>
    /// The invariant culture makes '.' the decimal point whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    /// <summary>
    /// Returns "" for a missing word, so init, google and ios accept omitted arguments instead of
    /// throwing.
    /// </summary>
    static string Arg(string[] w, int i) { return w.Length > i ? w[i] : ""; }
    static void Sent(string id) { if (id != "") Console.WriteLine("sent id=" + id); }
    static string Message(mdl_Payment_Msg m) { return m.Status + " id=" + m.PaymentGuId + " product=" + m.ProductId; }

    /// <summary>
    /// Prints one line per object: its path, local position and scale, then the state of each known
    /// component it carries. It then recurses into the children with its own path as their parent,
    /// giving depth-first order.
    /// </summary>
    static void Show(GameObject g, string parent)
    {
        string path = parent == null ? g.name : parent + "/" + g.name;
        StringBuilder s = new StringBuilder(path + " pos" + V(g.transform.localPosition) + " scale" + V(g.transform.localScale));
        UISprite sprite = g.GetComponent<UISprite>();
        if (sprite != null) s.Append(" sprite=" + sprite.spriteName + " depth=" + sprite.depth + " color=" + sprite.color);
        UILabel label = g.GetComponent<UILabel>();
        // Newlines are escaped so each object stays on one output line.
        if (label != null) s.Append(" text=\"" + label.text.Replace("\n", "\\n") + "\" color=" + label.color);
        UITexture texture = g.GetComponent<UITexture>();
        if (texture != null) s.Append(" texture=" + (texture.material.mainTexture is Texture2D ? ((Texture2D)texture.material.mainTexture).bytes.Length + " bytes" : "none"));
        UIPanel panel = g.GetComponent<UIPanel>();
        if (panel != null) s.Append(" clip=" + panel.clipRange);
        // GetComponentsInChildren also returns sources on descendants. The check keeps only this
        // object's own, since each child prints its own line.
        foreach (AudioSource a in g.GetComponentsInChildren<AudioSource>())
            if (a.gameObject == g) s.Append(" audio=" + (a.clip != null ? a.clip.name : "none") + (a.isPlaying ? " playing" : " stopped") + " volume=" + a.volume.ToString("F2", CultureInfo.InvariantCulture));
        Collider collider = g.GetComponent<Collider>();
        if (collider != null) s.Append(" collider=" + (collider.enabled ? "on" : "off"));
        Camera cam = g.GetComponent<Camera>();
        if (cam != null) s.Append(" rect=" + cam.rect + " size=" + cam.orthographicSize.ToString("F3", CultureInfo.InvariantCulture));
        Console.WriteLine(s);
        foreach (Transform c in g.transform) Show(c.gameObject, path);
    }
}
