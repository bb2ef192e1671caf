/*
 * Turns one command-line action into calls on the scene's components, then advances the engine so
 * the effects are in place before the next action or the final print. Do wraps Perform, which
 * splits the action at its first colon into a verb and the rest and dispatches to a handler. Each
 * handler returns a refusal text or null. Objects are looked up through Active, which uses
 * GameObject.Find and checks Scenes.objects only to tell a missing object from an inactive one.
 * Screen walks the same Scenes.objects list in build order and prints what each active object
 * shows, then the game, model, GUI, scene and money lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's input and screen: performs one action of the command line (a touch, a key, frames,
/// the host's physics) and prints what the scene shows.
/// </summary>
public static class Runner
{
    /// <summary>
    /// Performs the action; prints "refused: ..." and returns false when it is refused.
    /// </summary>
    public static bool Do(string action)
    {
        // Perform returns null on success and refusal text otherwise. Main discards the bool, so a
        // refused action is only printed and the later actions still run.
        string refusal = Perform(action);
        if (refusal != null)
        {
            Console.WriteLine("refused: " + refusal);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Performs the action; returns why it is refused, or null.
    /// </summary>
    private static string Perform(string action)
    {
        // Only the first colon splits. "tap:Level1.MyOnTouch:Lock" gives verb "tap" and rest
        // "Level1.MyOnTouch:Lock". A bare verb such as "print" gets an empty rest.
        int colon = action.IndexOf(':');
        string verb = colon < 0 ? action : action.Substring(0, colon);
        string rest = colon < 0 ? "" : action.Substring(colon + 1);
        switch (verb)
        {
            case "frames":
                int n;
                // Negative counts are refused. Zero is accepted and runs no frame.
                if (!int.TryParse(rest, out n) || n < 0)
                {
                    return "frames needs a count: " + action;
                }
                Application.RunFrames(n);
                return null;
            case "key":
                KeyCode key;
                // Enum.TryParse also accepts numbers and comma lists. The leading-digit test
                // refuses a number, and IsDefined refuses any value that is not a single declared
                // key. Case is ignored, so "key:escape" finds Escape.
                if (rest.Length == 0 || char.IsDigit(rest[0]) || !Enum.TryParse(rest, true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
                {
                    return "no key " + rest;
                }
                // Down in the first frame, up in the next.
                Input.PressKey(key);
                Application.RunFrames(2);
                return null;
            case "tap":
                return Tap(rest);
            case "check":
                return Check(rest);
            case "drag":
                return Drag(rest);
            case "release":
                return Release(rest);
            case "swipe":
                float dx;
                // Invariant culture makes "1.5" parse the same way on any machine locale.
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out dx))
                {
                    return "swipe needs a distance: " + action;
                }
                Input.Swipe(dx);
                Application.RunFrames(1);
                return null;
            case "gui":
                // This action never refuses; whether the text matched a GUI button is left to
                // GUILayout.
                GUILayout.Click(rest);
                Application.RunFrames(1);
                return null;
            case "hit":
                return Hit(rest);
            case "print":
                Console.Write(Screen());
                return null;
            default:
                return "unknown action " + action;
        }
    }

    /// <summary>
    /// The active object of that name, or null with the reason.
    /// </summary>
    private static GameObject Active(string name, out string refusal)
    {
        // Find returns null both for an inactive object and for a missing one. The scan below only
        // chooses which refusal text to give; go stays null either way.
        GameObject go = GameObject.Find(name);
        refusal = null;
        if (go == null)
        {
            refusal = "no object " + name;
            foreach (GameObject o in Scenes.objects)
            {
                if (o != null && o.name == name)
                {
                    refusal = name + " is inactive";
                }
            }
        }
        return go;
    }

    /// <summary>
    /// A touch on an NGUI object runs the handler that the scene wired to it.
    /// </summary>
    private static string Tap(string rest)
    {
        // An optional third part names an object to pass to the handler instead of its wired
        // parameter. For "Level1.MyOnTouch:Lock", argName becomes "Lock" and rest becomes
        // "Level1.MyOnTouch".
        string argName = null;
        int colon = rest.IndexOf(':');
        if (colon >= 0)
        {
            argName = rest.Substring(colon + 1);
            rest = rest.Substring(0, colon);
        }
        // The last dot splits, so the object name may itself contain dots. A dot at index 0 (no
        // name) or at the end (no method) is refused.
        int dot = rest.LastIndexOf('.');
        if (dot <= 0 || dot == rest.Length - 1)
        {
            return "tap needs Object.Method: " + rest;
        }
        string name = rest.Substring(0, dot);
        string method = rest.Substring(dot + 1);

        string refusal;
        GameObject go = Active(name, out refusal);
        if (go == null)
        {
            return refusal;
        }
        UIButton button = go.GetComponent<UIButton>();
        // A disabled button refuses the tap before any handler is searched, even one wired on the
        // object's toggle.
        if (button != null && !button.enabled)
        {
            return name + "'s button is disabled";
        }
        // Candidates come from the button's onClick first, then the toggle's onChange. The first
        // one whose method name matches wins; the target is not compared.
        List<EventDelegate> wired = new List<EventDelegate>();
        if (button != null)
        {
            wired.AddRange(button.onClick);
        }
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null)
        {
            wired.AddRange(toggle.onChange);
        }
        EventDelegate handler = wired.Find(d => d.methodName == method);
        if (handler == null)
        {
            return name + " has no " + method + " wired";
        }
        // A matching toggle handler is not called directly. The touch goes through Check, so the
        // toggle changes its value and runs its handlers itself.
        if (toggle != null && toggle.onChange.Contains(handler))
        {
            // A touch on a toggle checks it, which runs its handlers.
            return Check(name);
        }
        // The wired parameter is kept unless an argument object was named, and the named object
        // must be active.
        object parameter = handler.parameter;
        if (argName != null)
        {
            GameObject arg = Active(argName, out refusal);
            if (arg == null)
            {
                return refusal;
            }
            parameter = arg;
        }
        // A new delegate is built from the handler's target and method, so the wired delegate
        // keeps its own parameter for later taps.
        new EventDelegate(handler.target, method, parameter).Execute();
        Application.RunFrames(1);
        return null;
    }

    private static string Check(string name)
    {
        string refusal;
        GameObject go = Active(name, out refusal);
        if (go == null)
        {
            return refusal;
        }
        UIToggle toggle = go.GetComponent<UIToggle>();
        // A false result from OnClick counts as a refused touch, and no frame runs then.
        if (toggle == null || !toggle.OnClick())
        {
            return name + " is no toggle that takes a touch";
        }
        Application.RunFrames(1);
        return null;
    }

    /// <summary>
    /// drag:Object:dx,dy moves the drag item by (dx, dy) world units.
    /// </summary>
    private static string Drag(string rest)
    {
        // The last colon splits, so the name may contain colons. "Belt1:0.5,-0.2" gives the item
        // "Belt1" with dx 0.5 and dy -0.2. With no colon, d is empty and the length test refuses.
        int colon = rest.LastIndexOf(':');
        string[] d = colon < 0 ? new string[0] : rest.Substring(colon + 1).Split(',');
        float dx;
        float dy;
        if (d.Length != 2
            || !float.TryParse(d[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
            || !float.TryParse(d[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
        {
            return "drag needs Object:dx,dy: " + rest;
        }
        string refusal;
        UIDragDropItem item = DragItem(rest.Substring(0, colon), out refusal);
        if (item == null)
        {
            return refusal;
        }
        // The whole offset reaches OnDrag as one delta. Dropping the item takes a separate release
        // action.
        item.OnDrag(new Vector2(dx, dy));
        Application.RunFrames(1);
        return null;
    }

    private static string Release(string name)
    {
        string refusal;
        UIDragDropItem item = DragItem(name, out refusal);
        if (item == null)
        {
            return refusal;
        }
        // OnPress(false) is the lift of the touch; whatever happens on the drop is up to the item.
        item.OnPress(false);
        Application.RunFrames(1);
        return null;
    }

    private static UIDragDropItem DragItem(string name, out string refusal)
    {
        GameObject go = Active(name, out refusal);
        if (go == null)
        {
            return null;
        }
        UIDragDropItem item = go.GetComponent<UIDragDropItem>();
        if (item == null)
        {
            refusal = name + " is no drag item";
        }
        return item;
    }

    /// <summary>
    /// The host's physics: a body of the object touches a collider of that tag; the ropes
    /// ("Wall") are solid, anything else (the floor, "plat") is a trigger.
    /// </summary>
    private static string Hit(string rest)
    {
        // The last colon splits, so "Hero:Wall" gives object "Hero" and tag "Wall". A colon at 0
        // means there is no object name and is refused.
        int colon = rest.LastIndexOf(':');
        if (colon <= 0)
        {
            return "hit needs Object:Tag: " + rest;
        }
        string tag = rest.Substring(colon + 1);
        string refusal;
        GameObject go = Active(rest.Substring(0, colon), out refusal);
        if (go == null)
        {
            return refusal;
        }
        // The body is a BodyTrigger anywhere under the object, such as one of the body parts that
        // Scenes.Model builds.
        BodyTrigger body = go.GetComponentInChildren<BodyTrigger>();
        if (body == null)
        {
            return go.name + " has no body";
        }
        Collider collider = null;
        // The first active object with the tag, in build order, supplies the collider. In
        // GameScene, "hit:Hero:Wall" uses Rope1 whenever Rope1 is active.
        foreach (GameObject o in Scenes.objects)
        {
            if (collider == null && o != null && o.active && o.CompareTag(tag))
            {
                collider = o.GetComponent<Collider>();
            }
        }
        if (collider == null)
        {
            return "no collider tagged " + tag;
        }
        if (tag == "Wall")
        {
            // SendMessage reaches every script on the body part's object, not only BodyTrigger.
            body.gameObject.SendMessage("OnCollisionEnter", new Collision(collider));
        }
        else
        {
            body.gameObject.SendMessage("OnTriggerEnter", collider);
        }
        Application.RunFrames(1);
        return null;
    }

    /// <summary>
    /// One line per active object that shows something, then the match, the GUI labels, the
    /// loaded scene and the money.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        // The first pass counts names over every object, inactive ones included. An active object
        // whose name is shared with a hidden one is still printed with its parent's prefix.
        Dictionary<string, int> counts = new Dictionary<string, int>();
        foreach (GameObject go in Scenes.objects)
        {
            if (go != null)
            {
                int count;
                counts.TryGetValue(go.name, out count);
                counts[go.name] = count + 1;
            }
        }
        Game game = null;
        Dress dress = null;
        // The first active objects carrying Game and Dress supply the summary lines that follow
        // the object lines.
        foreach (GameObject go in Scenes.objects)
        {
            if (go == null || !go.active)
            {
                continue;
            }
            if (game == null)
            {
                game = go.GetComponent<Game>();
            }
            if (dress == null)
            {
                dress = go.GetComponent<Dress>();
            }
            string shows = Describe(go);
            if (shows.Length > 0)
            {
                // A name that repeats (children of list items) gets its parent's name.
                string name = go.name;
                // In Dress every suit button has a child named "Icon", twelve in all, so the third
                // one prints as "Suit3/Icon".
                if (counts[name] > 1 && go.transform.parent != null)
                {
                    name = go.transform.parent.name + "/" + name;
                }
                screen.Append(name).Append(':').Append(shows).Append('\n');
            }
        }
        if (game != null)
        {
            // Time.timeScale 0 is printed as paused; the help step and the in-help flag come from
            // Game.
            screen.Append("game: ").Append(game.gameStatus).Append(", help step ").Append(game.HelpStep)
                .Append(game.IsInHelp ? " (in help)" : "").Append(Time.timeScale == 0 ? ", paused" : "").Append('\n');
        }
        // The model line is printed only while the model's own object is active.
        if (dress != null && dress.player.gameObject.active)
        {
            screen.Append("model: suit=").Append(TextureName(dress.taozhuang)).Append(", tattoo=").Append(TextureName(dress.tato))
                .Append(", turn=").Append(Number(dress.player.eulerAngles.y)).Append('\n');
        }
        if (GUILayout.labels.Count > 0)
        {
            screen.Append("gui: ").Append(string.Join(" | ", GUILayout.labels)).Append('\n');
        }
        screen.Append("scene: ").Append(Application.loadedLevelName).Append('\n');
        // Gold and diamonds are printed in every scene, read from the DataManager instance.
        screen.Append("gold: ").Append(DataManager.GetInstance().gold)
            .Append(", diamonds: ").Append(DataManager.GetInstance().diamond).Append('\n');
        // The errors line appears only once Debug has counted an error.
        if (Debug.errorCount > 0)
        {
            screen.Append("errors: ").Append(Debug.errorCount).Append('\n');
        }
        return screen.ToString();
    }

    private static string Number(float value)
    {
        // Two decimals with a dot in any locale: 0.5 prints as "0.50", and -1 prints as "-1.00".
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The name of the texture on the object's skinned mesh, or "none".
    /// </summary>
    private static string TextureName(GameObject go)
    {
        // The object must carry a SkinnedMeshRenderer. Each caller passes a mesh object that
        // Scenes built with one.
        Texture texture = go.GetComponent<SkinnedMeshRenderer>().material.mainTexture;
        return texture != null ? texture.name : "none";
    }

    private static string Describe(GameObject go)
    {
        StringBuilder shows = new StringBuilder();
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            // Line breaks in a label are escaped, so each object stays on one printed line.
            shows.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        }
        UIWidget widget = go.GetComponent<UIWidget>();
        // Full opacity is not printed, and neither is full fill below; only values under 1 appear.
        if (widget != null && widget.alpha < 1f)
        {
            shows.Append(" alpha=").Append(Number(widget.alpha));
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            shows.Append(" sprite=").Append(sprite.spriteName);
            if (sprite.fillAmount < 1f)
            {
                shows.Append(" fill=").Append(Number(sprite.fillAmount));
            }
        }
        UITexture texture = go.GetComponent<UITexture>();
        if (texture != null)
        {
            shows.Append(" texture=").Append(texture.mainTexture != null ? texture.mainTexture.name : "none");
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null)
        {
            shows.Append(" button=").Append(button.normalSprite).Append(button.enabled ? "" : " disabled");
        }
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null)
        {
            shows.Append(toggle.value ? " on" : " off");
        }
        MCharacter fighter = go.GetComponent<MCharacter>();
        if (fighter != null)
        {
            if (fighter.fsm == null)
            {
                shows.Append(" not prepared");
            }
            else
            {
                // This line needs fsm to be set. It reads john1, taozhuang and tattoo, which
                // Scenes.Fighter sets on every fighter.
                shows.Append(' ').Append(fighter.fsm.CurrentStateID)
                    .Append(" blood=").Append(fighter.currentBlood).Append('/').Append(fighter.maxBlood)
                    .Append(" anger=").Append(fighter.currentAnger).Append('/').Append(fighter.maxAnger)
                    .Append(" attack=").Append(fighter.CurrentAttackType).Append(" step=").Append(fighter.attackStep)
                    .Append(" at=(").Append(Number(go.transform.position.x)).Append(", ").Append(Number(go.transform.position.z)).Append(')')
                    .Append(" body=").Append(fighter.john1.name).Append(" dress=").Append(TextureName(fighter.taozhuang.gameObject))
                    .Append(" tattoo=").Append(TextureName(fighter.tattoo.gameObject));
            }
        }
        // What fitting to the screen changes.
        if (go.GetComponent<AdjustPositionX>() != null)
        {
            // The fitted values are localPosition x, plus the sprite width and grid cell width
            // when those components exist on the same object.
            shows.Append(" x=").Append(Number(go.transform.localPosition.x));
            if (sprite != null)
            {
                shows.Append(" width=").Append(sprite.width);
            }
            UIGrid grid = go.GetComponent<UIGrid>();
            if (grid != null)
            {
                shows.Append(" cell=").Append(Number(grid.cellWidth));
            }
        }
        if (go.GetComponent<UIViewport>() != null)
        {
            // The viewport's Camera must be on the same object, as PersonCamera is built in
            // Scenes.
            Camera camera = go.GetComponent<Camera>();
            shows.Append(" rect=(").Append(Number(camera.rect.x)).Append(", ").Append(Number(camera.rect.y)).Append(", ")
                .Append(Number(camera.rect.width)).Append(", ").Append(Number(camera.rect.height))
                .Append(") size=").Append(Number(camera.orthographicSize));
        }
        return shows.ToString();
    }
}
