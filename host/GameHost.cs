// The host's commands: what a person does to the running game (tap, touch, type, drag, wait, pause,
// scene) and what they see (show, state).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class GameHost
{
    /// <summary>Game time of one frame.</summary>
    public const float Frame = 1f / 30f;

    /// <summary>
    /// The order matters: scenes are registered before any scene is loaded, and the save is loaded
    /// before the Menu is built. The three frames of game time then run in one-frame steps before
    /// the first command is read.
    /// </summary>
    public static void Boot()
    {
        Scenes.Register();
        GooglePlayGames.PlayGamesPlatform.Activate();
        SaveGameController.LoadAllGame();
        Engine.LoadSceneNow("Menu");
        Engine.Run(Frame * 3, Frame);
    }

    /// <summary>
    /// Returns the text to print; an empty result prints nothing. Blank lines and lines starting
    /// with '#' are skipped, so a piped command file can hold comments. Command words are matched
    /// case-sensitively.
    /// </summary>
    public static string Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return "";
        // Splits into at most three words, so the rest of the line stays whole: "type CodeInput
        // hello world" gives the command "type", the name "CodeInput" and the text "hello world".
        // Repeated spaces between the first two words are dropped.
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap": return Tap(arg);
            case "touch": return Touch(arg);
            case "type": return Type(arg, words.Length > 2 ? words[2] : "");
            case "drag": return Drag(arg, words.Length > 2 ? words[2] : "");
            case "wait": return Wait(arg);
            // The pause and the resume are sent in two separate frames, so scripts see the game
            // paused for one frame before it goes on.
            case "pause":
                Engine.Step(Frame, () => Broadcast("OnApplicationPause", true));
                Engine.Step(Frame, () => Broadcast("OnApplicationPause", false));
                return "paused and resumed";
            case "scene":
                // An unknown scene name is refused before anything is stepped, so the game state
                // stays as it was.
                if (!Engine.HasScene(arg)) return "no scene " + arg;
                Engine.Step(Frame, () => UnityEngine.SceneManagement.SceneManager.LoadScene(arg));
                Engine.Run(0.5f, Frame);
                // The name is read after the half second has run, so it reports whatever scene is
                // current by then, not just the one that was asked for.
                return "scene " + Engine.SceneName;
            case "show": return Show(arg);
            case "state": return State();
            case "help": return "tap NAME | touch NAME | type NAME TEXT | drag GEM ONTO | wait SECONDS | pause | scene NAME | show [NAME] | state | quit";
        }
        return "unknown command '" + words[0] + "' (help lists them)";
    }

    /// <summary>The active object of that name in the scene; one on screen and holding T first.</summary>
    public static GameObject Find<T>(string name)
    {
        // Only active objects with the exact name are kept. Sorting on !OnScreen puts on-screen
        // objects first, because false sorts before true. With T = Component every object
        // qualifies, since each one has a Transform, so the result is simply the first match, on
        // screen preferred.
        var all = Engine.SceneObjects().Where(g => g.activeInHierarchy && g.name == name).OrderBy(g => !OnScreen(g)).ToList();
        // This falls back to a same-named object without T, so callers check for the component
        // themselves, as Tap, Type and Drag do.
        return all.FirstOrDefault(g => g.GetComponent<T>() != null) ?? all.FirstOrDefault();
    }

    /// <summary>Dialogs are hidden by moving them off the top of the screen (y 10), where no one sees or taps them.</summary>
    static bool OnScreen(GameObject g) { return g.transform.position.y < 9f; }

    static string Tap(string name)
    {
        var g = Find<tk2dUIItem>(name);
        var item = g == null ? null : g.GetComponent<tk2dUIItem>();
        // A button parked above the screen counts as absent, even though Find may still return it.
        if (item == null || !OnScreen(g)) return "no button '" + name + "' on screen";
        Engine.Step(Frame, () => item.SimulateClick());
        Engine.Run(0.5f, Frame);
        return "tapped " + name;
    }

    static string Touch(string name)
    {
        // Any active object with the name will do, so this reaches objects that have no button,
        // such as the attack buttons marked "[touch]" by Show.
        var g = Find<Component>(name);
        if (g == null) return "nothing called '" + name + "' on screen";
        Engine.Step(Frame, () => EasyTouch.TouchDown(g));
        Engine.Run(0.2f, Frame);
        return "touched " + name;
    }

    static string Type(string name, string text)
    {
        var g = Find<tk2dUITextInput>(name);
        var input = g == null ? null : g.GetComponent<tk2dUITextInput>();
        if (input == null) return "no text box '" + name + "' on screen";
        Engine.Step(Frame, () => input.Text = text);
        return "typed '" + text + "' into " + name;
    }

    static string Drag(string name, string onto)
    {
        var gem = Find<DragJewels>(name);
        var target = Find<Collider2D>(onto);
        // The gem check is needed because Find falls back to an object without DragJewels.
        if (gem == null || gem.GetComponent<DragJewels>() == null) return "no gem '" + name + "' on screen";
        if (target == null) return "nothing called '" + onto + "' on screen";
        // Each of the three steps takes its own frame: the press, the gem moved onto the target's
        // world position, and the release. The gem's own OnMouseDown and OnMouseUp handlers
        // therefore run with the gem over the target in between.
        Engine.Step(Frame, () => gem.SendMessage("OnMouseDown"));
        Engine.Step(Frame, () => gem.transform.position = target.transform.position);
        Engine.Step(Frame, () => gem.SendMessage("OnMouseUp"));
        Engine.Run(0.5f, Frame);
        return "dragged " + name + " onto " + onto;
    }

    static string Wait(string seconds)
    {
        // The number is parsed in the invariant culture, so "0.5" is accepted and "0,5" is
        // refused; negative times are refused too. A valid wait prints nothing.
        if (!float.TryParse(seconds, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s) || s < 0)
            return "wait takes a number of seconds";
        Engine.Run(s, Frame);
        return "";
    }

    static void Broadcast(string message, object arg)
    {
        // The scene is copied to a list first, so objects that handlers create or destroy do not
        // change the sequence being walked.
        foreach (var g in Engine.SceneObjects().ToList()) g.SendMessage(message, arg);
    }

    /// <summary>The active objects that show something: texts, sprite names, buttons, text boxes, gems.</summary>
    static string Show(string under)
    {
        var sb = new StringBuilder();
        sb.AppendLine("Scene " + Engine.SceneName + ":");
        // Objects whose names start with '[' are never listed, and neither is anything parked
        // above the screen.
        IEnumerable<GameObject> objects = Engine.SceneObjects().Where(g => g.activeInHierarchy && OnScreen(g) && !g.name.StartsWith("["));
        if (under.Length > 0)
        {
            var root = Find<Component>(under);
            if (root == null) return "nothing called '" + under + "' on screen";
            // IsUnder also accepts the root itself, so "show ShopBoard" includes the board's own
            // line.
            objects = objects.Where(g => IsUnder(g.transform, root.transform));
        }
        foreach (var g in objects)
        {
            var parts = new List<string>();
            var tm = g.GetComponent<tk2dTextMesh>();
            // Newlines become spaces so each object stays on one output line. Empty texts add
            // nothing, so an object with nothing to show is left out entirely.
            if (tm != null && tm.text.Length > 0) parts.Add("\"" + tm.text.Replace("\n", " ") + "\"");
            var um = g.GetComponent<TextMesh>();
            if (um != null && um.text.Length > 0) parts.Add("\"" + um.text.Replace("\n", " ") + "\"");
            var sp = g.GetComponent<tk2dSprite>();
            if (sp != null && !string.IsNullOrEmpty(sp.spriteName)) parts.Add("<" + sp.spriteName + ">");
            // The emotion icons in GameArena start with their BoxCollider disabled, so they list
            // as "[tap: off]" until that collider is enabled.
            if (g.GetComponent<tk2dUIItem>() != null) parts.Add(Clickable(g) ? "[tap]" : "[tap: off]");
            if (g.GetComponent<tk2dUITextInput>() != null) parts.Add("[type]");
            if (g.GetComponent<DragJewels>() != null) parts.Add("[drag]");
            if (g.GetComponent<BtnAttackController>() != null || g.GetComponent<BtnAttackArena>() != null) parts.Add("[touch]");
            if (parts.Count > 0) sb.AppendLine("  " + g.name + "  " + string.Join("  ", parts));
        }
        return sb.ToString().TrimEnd();
    }

    static bool IsUnder(Transform t, Transform root)
    {
        for (; t != null; t = t.parent) if (t == root) return true;
        return false;
    }

    static bool Clickable(GameObject g)
    {
        var c = g.GetComponent<Collider>();
        var c2 = g.GetComponent<Collider2D>();
        // A missing collider counts as enabled: an object is off only when a 3D or 2D collider
        // exists on it and is disabled.
        return (c == null || c.enabled) && (c2 == null || c2.enabled);
    }

    static string State()
    {
        var sb = new StringBuilder();
        // These values come straight from GameManager's static fields. The pet levels are joined
        // with '/', so three pets at levels 1, 0 and 2 print as "1/0/2".
        sb.AppendLine("coins " + GameManager.totalCoin + ", gems " + GameManager.totalGem + ", level " + GameManager.lvPlayer
            + " (exp " + GameManager.expPlayer + "), stage " + GameManager.key_stage + ", VIP " + GameManager.key_VIP
            + ", pets " + string.Join("/", GameManager.levelPets) + ", sound " + GameManager.key_sound);
        sb.AppendLine("bag (" + DataController.ItemBags.Count + " items):");
        foreach (var it in DataController.ItemBags)
            sb.AppendLine("  #" + it.ItemID + " " + it.Information.name + " type " + it.typeOfItem + " level " + it.levelID
                + " colour " + it.Information.color + " +" + it.Information.levelUpgrade + (it.isUse == 1 ? " (worn)" : ""));
        sb.AppendLine("gems (" + DataController.JewelBags.Count + "):");
        foreach (var j in DataController.JewelBags)
            sb.Append("  #" + j.ItemID + " " + j.nameJewel + " level " + j.leveJewel + " +" + j.increase + "%" + (j.isUse == 1 ? " (set)" : "") + "\n");
        // TrimEnd drops the final newline, so Program prints no blank line after the state.
        return sb.ToString().TrimEnd();
    }
}
