// The player's hands and eyes: one command a line, then what is on screen and what the engine
// was asked since the last command.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using Object = UnityEngine.Object;

/// <summary>
/// Turns one text command into presses, waits, field sets, drags or opens, stepping the host after
/// most of them. Screen reports what is on screen plus whatever the engine was asked since the last
/// report.
/// </summary>
public static class Commands
{
    /// <summary>
    /// How many entries of each reported list have already been printed. Asked moves each counter
    /// forward.
    /// </summary>
    static int screens, urls, ads, events, logs;

    // Runs one command; returns what it did, or why it could not.
    public static string Run(string line)
    {
        // Splits into at most three parts, so the last part keeps its spaces: "set Type.field two
        // words" gives the argument "two words".
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return "";
        }
        string arg = w.Length > 2 ? w[2] : null;
        switch (w[0])
        {
            case "tap":
                if (w.Length < 2 || !Tap(w[1], arg))
                {
                    return "no button for " + (w.Length > 1 ? w[1] : "?") + (arg != null ? " " + arg : "");
                }
                Host.Step();
                return "tapped " + w[1];
            case "wait":
                // The number of seconds is parsed with float.Parse, which uses the current
                // culture.
                Host.Run(float.Parse(w[1]));
                return "waited " + w[1] + " s";
            case "ko":
                if (DefaultBattleGUI.Share == null)
                {
                    return "no fight to end";
                }
                // The first number is the winner. The second defaults to 0 when it is left out.
                UFEHost.EndFight(int.Parse(w[1]), int.Parse(arg ?? "0"));
                // Steps at least once, then keeps stepping while Host.Starting() reports true.
                do
                {
                    Host.Step();
                }
                while (Host.Starting());
                return "player " + w[1] + " won";
            case "set":
                return Set(w[1], arg);
            case "drag":
                return Drag(w[1], arg);
            case "key":
                // The key name must match a KeyCode member exactly, for example "key Escape",
                // because Enum.Parse is case-sensitive by default.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Host.Step();
                return "pressed " + w[1];
            case "open":
                if (!Boot.Opens.TryGetValue(w[1], out Action open))
                {
                    return "nothing called " + w[1];
                }
                open();
                Host.Step();
                return "opened " + w[1];
            default:
                return "commands: tap, wait, ko, set, drag, open, key, quit";
        }
    }

    // Presses the live, active, interactable button (or toggle) bound to that handler.
    public static bool Tap(string handler, string arg)
    {
        // The handler is written as "Type.Method", for example "MainMenuListener.PressPlay".
        string[] parts = handler.Split('.');
        // The buttons are collected into a list first, so handlers that create or destroy objects
        // while running do not disturb the loop.
        foreach (Selectable s in Host.All().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Selectable>()).ToList())
        {
            // Only Buttons and Toggles are considered. Any other Selectable gets a null event and
            // is skipped.
            UnityEventBase e = s is Button b ? b.onClick : s is Toggle t ? t.onValueChanged : null;
            for (int i = 0; e != null && s.interactable && i < e.GetPersistentEventCount(); i++)
            {
                Object target = e.GetPersistentTarget(i);
                object bound = Host.BoundArgument(e, i);
                // Matches on the target's short type name and the persistent method name. The
                // argument filter applies only when both a typed argument and a bound argument
                // exist.
                if (target == null || target.GetType().Name != parts[0] || e.GetPersistentMethodName(i) != parts[1]
                    || arg != null && bound != null && !Same(bound, arg))
                {
                    continue;
                }
                if (s is Toggle toggle)
                {
                    // An explicit "true" or "false" sets the toggle's value; with no argument the
                    // value is flipped. In Unity, changing isOn fires onValueChanged.
                    toggle.isOn = bool.Parse(arg ?? (!toggle.isOn).ToString());
                }
                else
                {
                    ((Button)s).onClick.Invoke();
                }
                // Only the first matching listener is pressed.
                return true;
            }
        }
        return false;
    }

    static bool Same(object bound, string arg)
    {
        // Objects are matched by exact name. Other values are matched by their text, ignoring
        // case, so a bound int 3 matches "3".
        return bound is Object o ? o.name == arg : string.Equals(bound.ToString(), arg, StringComparison.OrdinalIgnoreCase);
    }

    // What a screen or engine part outside this project would have set: a static field, or a
    // field of the newest live component of that class.
    static string Set(string name, string value)
    {
        string[] parts = name.Split('.');
        // Looks in the game assembly first by full name, then in UFE's assembly by bare name and
        // then with the UnityEngine, UnityEngine.UI and UnityEngine.Advertisements prefixes, in
        // that order.
        Type type = typeof(MainMenuListener).Assembly.GetType(parts[0]) ?? typeof(UFE).Assembly.GetType(parts[0])
            ?? typeof(UFE).Assembly.GetType("UnityEngine." + parts[0]) ?? typeof(UFE).Assembly.GetType("UnityEngine.UI." + parts[0])
            ?? typeof(UFE).Assembly.GetType("UnityEngine.Advertisements." + parts[0]);
        FieldInfo field = type?.GetField(parts[1]);
        PropertyInfo property = type?.GetProperty(parts[1]);
        Type kind = field?.FieldType ?? property?.PropertyType;
        if (kind == null)
        {
            return "no field " + name;
        }
        object target = null;
        // Static members need no target. For properties, the getter decides whether the member is
        // static.
        if (!(field?.IsStatic ?? property.GetGetMethod().IsStatic))
        {
            // "Newest" means the last matching component in the order Host.All returns them,
            // whether or not it is active.
            target = Host.All().SelectMany(g => g.GetComponents(type)).LastOrDefault();
            if (target == null)
            {
                return "no live " + parts[0];
            }
        }
        // Enums are parsed by member name. Other values are converted with the invariant culture,
        // so "0.5" always becomes one half.
        object v = kind.IsEnum ? Enum.Parse(kind, value) : Convert.ChangeType(value, kind, System.Globalization.CultureInfo.InvariantCulture);
        if (field != null)
        {
            field.SetValue(target, v);
        }
        else
        {
            property.SetValue(target, v);
        }
        Host.Step();
        return "set " + name + " = " + value;
    }

    // Drags a fighter item onto a cell, as the event system hands a drag and its drop over.
    static string Drag(string item, string cell)
    {
        GameObject from = Host.All().FirstOrDefault(g => g.activeInHierarchy && g.name == item && g.GetComponent<DragAndDropPlayer>() != null);
        // The cell must be active, carry the exact name given and have a component implementing
        // IDropHandler.
        GameObject to = Host.All().FirstOrDefault(g => g.activeInHierarchy && g.name == cell && g.GetComponent<IDropHandler>() != null);
        if (from == null || to == null)
        {
            return "cannot drag " + item + " to " + cell;
        }
        // pointerDrag carries the dragged item, so the drop handler can read which fighter was
        // dropped.
        PointerEventData data = new PointerEventData(EventSystem.current) { pointerDrag = from };
        DragAndDropPlayer dragged = from.GetComponent<DragAndDropPlayer>();
        // The calls follow the event system's order: begin drag, one drag step, drop on the cell,
        // then end drag on the item.
        dragged.OnBeginDrag(data);
        dragged.OnDrag(data);
        to.GetComponent<IDropHandler>().OnDrop(data);
        dragged.OnEndDrag(data);
        Host.Step();
        return "dragged " + item + " to " + cell;
    }

    // The live root objects and the texts they show, then what the engine was asked.
    public static string Screen()
    {
        StringBuilder s = new StringBuilder();
        // Only active root objects are listed. Unity's "(Clone)" suffix is removed from their
        // names.
        List<GameObject> roots = Host.Roots().Where(r => r.activeSelf).ToList();
        s.AppendLine("  on screen: " + string.Join(", ", roots.Select(r => r.name.Replace("(Clone)", ""))));
        foreach (GameObject root in roots)
        {
            // Lists the non-empty Texts that are active and enabled, with each root's texts joined
            // by " | ".
            IEnumerable<string> texts = root.GetComponentsInChildren<Text>().Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)).Select(t => t.text);
            if (texts.Any())
            {
                s.AppendLine("  " + root.name.Replace("(Clone)", "") + ": " + string.Join(" | ", texts));
            }
        }
        Asked(s, "screen", UFEHost.Shown, ref screens);
        Asked(s, "url", Host.Opened, ref urls);
        Asked(s, "ad", Advertisement.Shown, ref ads);
        Asked(s, "event", Host.Events, ref events);
        // Only log lines that start with "error" are reported.
        Asked(s, "log", Host.Log.Where(l => l.StartsWith("error")).ToList(), ref logs);
        if (Host.QuitAsked)
        {
            s.AppendLine("  > quit");
        }
        return s.ToString();
    }

    static void Asked(StringBuilder s, string what, List<string> list, ref int seen)
    {
        // A list shorter than the count already printed has been replaced or cleared, so it is
        // reported again from the start. With 5 seen and 2 entries now, both entries are printed.
        if (list.Count < seen)
        {
            seen = 0;
        }
        for (; seen < list.Count; seen++)
        {
            s.AppendLine("  > " + what + ": " + list[seen]);
        }
    }
}
