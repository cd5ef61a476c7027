// The engine's input and screen: runs typed commands against the running game and prints what the
// screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SpiritFrame;

public static class Commands
{
    public static void Run(string line, TextWriter output)
    {
        // A split limit of 2 keeps everything after the first space as one argument, so "tap
        // OnClickUnlock" gives the command "tap" and the argument "OnClickUnlock". A blank line
        // gives no words and is ignored.
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        try
        {
            switch (words[0])
            {
                // float.Parse uses the invariant culture, so "0.5" is read the same under any
                // locale. A missing or malformed number throws, and the catch below reports it.
                case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return;
                case "tap": Tap(arg, output); return;
                case "press": Hold(arg, true, output); return;
                case "release": Hold(arg, false, output); return;
                case "key":
                    // Enum.Parse takes a KeyCode member name, matching case exactly, and throws on
                    // any other name.
                    Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                    Host.Frame();
                    return;
                case "video": Singleton<AdManager>.Instance.awardsVideo(arg); return;
                case "screen": Screen(output); return;
            }
            // Reached only when no case above returned.
            output.WriteLine("unknown command: " + line.Trim());
        }
        catch (Exception e)
        {
            // Handlers that Tap calls through reflection come back wrapped in
            // TargetInvocationException. Unwrapping reports the handler's own exception. The error
            // is recorded and printed, so one failing command does not stop the input loop.
            Exception error = e is TargetInvocationException ? e.InnerException : e;
            Host.Errors.Add(error);
            output.WriteLine("Exception: " + error);
        }
    }

    /// <summary>
    /// Both properties look their object up by tag on every read. If no object is found, the
    /// property throws, and Run reports the exception.
    /// </summary>
    static Transform UI { get { return GameObject.FindGameObjectWithTag("UI").transform; } }
    static Player Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Player>(); } }

    // A button runs the handler that the scene wires to it.
    static void Tap(string name, TextWriter output)
    {
        // Both lookups happen before the switch, so a missing Role child fails even for names that
        // would not use it.
        Notification notification = UI.GetComponent<Notification>();
        UIRole role = UI.Find("Role").GetComponent<UIRole>();
        switch (name)
        {
            case "LeftBtn": role.LeftBtn(); return;
            case "RightBtn": role.RightBtn(); return;
            // nitro and rocket go through Fire, which checks the button first and only then runs
            // the Player's action.
            case "nitrogen": Fire(UI.Find("Run").Find("nitro").GetComponent<FillBtn>(), Player.nitrogen, output); return;
            case "rocketShot": Fire(UI.Find("Run").Find("rocket").GetComponent<FillBtn>(), Player.rocketShot, output); return;
            // These two handlers take an argument, so they are called directly rather than through
            // reflection. The first reads the price text under Role, which Scenes sets to 1000.
            case "OnClickUnlock": notification.OnClickUnlock(role.transform.Find("price").GetComponent<Text>()); return;
            case "OnClickUnlock2": notification.OnClickUnlock2(UI.Find("End").GetComponent<UIEnd>().carPrice); return;
        }
        // GetMethod with Type.EmptyTypes finds only a public overload without parameters. A name
        // that does not start with OnClick, or has no such overload, prints "unknown button".
        MethodInfo handler = name.StartsWith("OnClick") ? typeof(Notification).GetMethod(name, Type.EmptyTypes) : null;
        if (handler == null)
            output.WriteLine("unknown button: " + name);
        else
            handler.Invoke(notification, null);
    }

    // The nitro and rocket buttons answer only while shown and switched on.
    static void Fire(FillBtn fill, Action shot, TextWriter output)
    {
        // The button must be both enabled and inside an active hierarchy. A disabled button, or
        // one with any inactive ancestor, is refused.
        if (!fill.GameObjBtn.enabled || !fill.GameObjBtn.gameObject.activeInHierarchy)
        {
            output.WriteLine(fill.name + " is not ready");
            return;
        }
        // The player's action runs before the button's own clickBtn.
        shot();
        fill.clickBtn();
    }

    static void Hold(string name, bool down, TextWriter output)
    {
        UIOrder order = UI.Find("Order").GetComponent<UIOrder>();
        // Only gas, left and right map to UIOrder controls. Every other name, including "bar",
        // gives null.
        Behaviour control = name == "gas" ? order.gas : name == "left" ? order.left : name == "right" ? order.right : null;
        // bar is tested before the null check because its control is null. It raises pointer down
        // or up on the End screen bar's EventTrigger without checking whether it is enabled. With
        // no EventTrigger it silently does nothing.
        if (name == "bar")
        {
            EventTrigger trigger = UI.Find("End").GetComponent<UIEnd>().bar.GetComponent<EventTrigger>();
            if (trigger != null && down)
                trigger.OnPointerDown(new BaseEventData());
            else if (trigger != null)
                trigger.OnPointerUp(new BaseEventData());
        }
        else if (control == null)
            output.WriteLine("unknown control: " + name);
        else if (!control.enabled)
            output.WriteLine(name + " is switched off");
        else if (name == "gas")
            (down ? (Action)Player.gasEnter : Player.gasExit)();
        else if (name == "left")
            (down ? (Action)Player.leftEnter : Player.leftExit)();
        else
            (down ? (Action)Player.rightEnter : Player.rightExit)();
    }

    static void Screen(TextWriter output)
    {
        // Lists the top-level screens that are active themselves (activeSelf), in child order.
        output.WriteLine("screens: " + string.Join(", ", UI.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)));
        Print(UI, string.Empty, output);
        Player player = Player;
        Vector3 pos = player.transform.position;
        // fuel prints each OilBar fill to at most two decimals, so fills of 1 and 0.5 show as "1
        // 0.5".
        output.WriteLine("player: x {0:0.0} z {1:0.0} speed {2:0.0} fuel {3}", pos.x, pos.z, player.speed,
            string.Join(" ", player.OilBar.Select(b => b.fillAmount.ToString("0.##"))));
        output.WriteLine("saved: coins {0} best {1}", Saver.GetCoin(), Saver.GetHiScore());
        // Lists every source on Sound's object that is playing, marking the looped ones.
        var playing = Singleton<Sound>.Instance.gameObject.GetComponents<AudioSource>().Where(s => s.isPlaying)
            .Select(s => s.clip.name + (s.loop ? " (loop)" : string.Empty));
        // One-shots collected since the last screen are printed and then cleared, so each screen
        // shows only the effects played since the previous one.
        output.WriteLine("playing: " + string.Join(", ", playing) + (Host.OneShots.Count > 0 ? "; played: " + string.Join(", ", Host.OneShots) : string.Empty));
        Host.OneShots.Clear();
    }

    // Each active object under the canvas with its text, or its image and fill.
    static void Print(Transform parent, string path, TextWriter output)
    {
        // Walks depth first and builds paths with "/", for example "Run/nitro: ...". An inactive
        // child is skipped together with its whole subtree.
        foreach (Transform t in parent)
        {
            if (!t.gameObject.activeSelf)
                continue;
            // A Text wins over an Image. An object with neither prints no line, but its children
            // are still visited.
            Text text = t.GetComponent<Text>();
            Image image = t.GetComponent<Image>();
            if (text != null)
                output.WriteLine(path + t.name + ": " + text.text);
            else if (image != null)
                output.WriteLine(path + t.name + ": " + (image.sprite != null ? image.sprite.name + " " : string.Empty)
                    + (image.color.r + image.color.g + image.color.b == 0f ? "black " : string.Empty) + "fill " + image.fillAmount.ToString("0.##"));
            Print(t, path + t.name + "/", output);
        }
    }
}
