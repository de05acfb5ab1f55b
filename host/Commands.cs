/*
 * Runs one typed line against the running game and returns the printed screen. Run splits the line
 * into words and sends the first word to a handler. It then advances the engine by one frame and
 * appends ScreenPrinter's output. "call" finds a public method and an active component by
 * reflection and turns the text arguments into typed values. Touch commands send pointer events
 * straight to a named object's own components. The pressed and dragging sets carry a held finger
 * across separate Run calls until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One typed command: a button press (call), a touch (down, up, drag), a tilt, a key or a wait.
/// Each runs one frame after it (wait runs its frames) and answers with the printed screen.
/// </summary>
public static class Commands
{
    public const string Help = "commands: call Type.Method [args] | down NAME [dx dy] | up NAME | drag NAME dx dy | tilt x y z | key NAME | wait SECONDS";

    /// <summary>
    /// Marks errors in the typed input, as opposed to exceptions thrown by the game. Run skips the
    /// frame step for these errors but not for the others.
    /// </summary>
    class CommandError : Exception
    {
        public CommandError(string message) : base(message) { }
    }

    /// <summary>
    /// Fingers held down, keyed by object name, with their current position. A later up or drag
    /// continues from that position.
    /// </summary>
    static readonly Dictionary<string, Vector2> pressed = new Dictionary<string, Vector2>();
    /// <summary>
    /// Names of held objects whose drag has begun; Up sends the end-drag for these.
    /// </summary>
    static readonly HashSet<string> dragging = new HashSet<string>();

    /// <summary>
    /// Forgets the fingers held down (a new start).
    /// </summary>
    public static void Clear()
    {
        pressed.Clear();
        dragging.Clear();
    }

    public static string Run(string line)
    {
        var output = new StringBuilder();
        var words = Split(line ?? string.Empty);
        if (words.Count == 0)
            return ScreenPrinter.Print();
        bool step = true;
        try
        {
            switch (words[0].ToLowerInvariant())
            {
                case "call":
                    Call(Arg(words, 1), words.Skip(2).ToList(), output);
                    break;
                case "down":
                    Down(words);
                    break;
                case "up":
                    Up(Arg(words, 1));
                    break;
                case "drag":
                    Drag(words);
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(Float(Arg(words, 1)), Float(Arg(words, 2)), Float(Arg(words, 3)));
                    break;
                case "key":
                    Input.ReleaseKey(ParseEnum<KeyCode>(Arg(words, 1)));
                    break;
                case "wait":
                    // Wait runs its own frames, so the single step afterwards is skipped.
                    step = false;
                    Engine.Wait(Float(Arg(words, 1)));
                    break;
                default:
                    throw new CommandError("unknown command '" + words[0] + "'; " + Help);
            }
        }
        catch (CommandError e)
        {
            output.AppendLine("error: " + e.Message);
            // When the input is wrong, the game is left untouched and no frame passes.
            step = false;
        }
        catch (Exception e)
        {
            // An exception from game code still lets the frame run, because the game goes on after
            // the failure.
            output.AppendLine("error: " + Describe(e));
        }
        if (step)
        {
            try
            {
                Engine.Step();
            }
            catch (Exception e)
            {
                output.AppendLine("error: " + Describe(e));
            }
        }
        output.Append(ScreenPrinter.Print());
        return output.ToString();
    }

    /// <summary>
    /// The first active object of that name in the scene, children included.
    /// </summary>
    public static GameObject Find(string name)
    {
        // The first inactive match is remembered only to give a more precise error when no active
        // object has the name.
        GameObject inactive = null;
        foreach (var go in Engine.Objects)
        {
            if (go == null || go.name != name)
                continue;
            if (go.activeInHierarchy)
                return go;
            inactive = inactive ?? go;
        }
        if (inactive != null)
            throw new CommandError(name + " is not active");
        throw new CommandError("no object named " + name);
    }

    /// <summary>
    /// The components of the object itself (not of its children).
    /// </summary>
    public static List<Component> Own(GameObject go)
    {
        // GetComponentsInChildren also returns descendants' components, and the filter keeps only
        // those on go itself.
        return go.GetComponentsInChildren<Component>().Where(c => c != null && c.gameObject == go).ToList();
    }

    public static bool IsActive(Component c)
    {
        // A component counts as active when its object is active in the hierarchy. For a
        // MonoBehaviour, enabled must also be true; other components count whenever their object
        // is active.
        if (c == null || !c.gameObject.activeInHierarchy)
            return false;
        var behaviour = c as MonoBehaviour;
        return behaviour == null || behaviour.enabled;
    }

    static void Call(string target, List<string> args, StringBuilder output)
    {
        // The split is at the last dot, so a type name may itself contain dots.
        // "UnityEngine.GameObject.Find" gives the type UnityEngine.GameObject and the method Find.
        int dot = target.LastIndexOf('.');
        if (dot <= 0 || dot == target.Length - 1)
            throw new CommandError("call needs Type.Method");
        var type = FindType(target.Substring(0, dot));
        string methodName = target.Substring(dot + 1);
        // A finger presses buttons: the public methods of an active component, and GameObject.Find tells where an object is.
        var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
            .Where(m => m.Name == methodName && !m.IsGenericMethodDefinition && !m.IsSpecialName)
            .Where(m => !m.IsStatic || (type == typeof(GameObject) && methodName == "Find"))
            .Where(m => args.Count <= m.GetParameters().Length && args.Count >= m.GetParameters().Count(p => !p.IsOptional))
            .OrderBy(m => m.GetParameters().Length)
            .ToList();
        if (methods.Count == 0)
            throw new CommandError("no public " + type.Name + "." + methodName + " taking " + args.Count + " argument(s)");
        object instance = null;
        if (methods.Any(m => !m.IsStatic))
        {
            // The instance is the first active component of the type, or of a subtype, on any
            // active object, in Engine.Objects order. It is looked up only when some candidate
            // needs one.
            instance = Engine.Objects.Where(go => go != null && go.activeInHierarchy)
                .SelectMany(Own).FirstOrDefault(c => type.IsInstanceOfType(c) && IsActive(c));
            if (instance == null)
                throw new CommandError("no active " + type.Name + " in the scene");
        }
        string problem = null;
        foreach (var method in methods)
        {
            object[] values;
            try
            {
                values = Convert(method.GetParameters(), args);
            }
            catch (Exception e)
            {
                problem = e.Message;
                // If the arguments fail to convert for one overload, the next one is tried. Only
                // the last failure's message is reported if none of them fits.
                continue;
            }
            object result;
            try
            {
                result = method.Invoke(method.IsStatic ? null : instance, values);
            }
            catch (TargetInvocationException e)
            {
                // The game's own exception is rethrown in place of the reflection wrapper, so Run
                // reports its type and message.
                throw e.InnerException ?? e;
            }
            if (method.ReturnType != typeof(void))
                output.AppendLine("= " + Show(result));
            return;
        }
        throw new CommandError(problem);
    }

    static Type FindType(string name)
    {
        var game = typeof(GameController).Assembly;
        // The game assembly is searched first, then this one, then the engine's, then every loaded
        // assembly; Distinct drops repeats. A short name shared by several types therefore
        // resolves to the game's type first.
        var assemblies = new[] { game, typeof(Commands).Assembly, typeof(GameObject).Assembly }
            .Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct();
        foreach (var assembly in assemblies)
        {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            // A nested type matches with a dot in place of '+', so Outer.Inner finds Outer+Inner.
            var found = types.FirstOrDefault(t => t.Name == name || t.FullName == name || (t.FullName ?? string.Empty).Replace('+', '.') == name);
            if (found != null)
                return found;
        }
        throw new CommandError("no type named " + name);
    }

    static object[] Convert(ParameterInfo[] parameters, List<string> args)
    {
        var values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            if (i >= args.Count)
            {
                // An argument left off takes the parameter's default. An optional parameter with
                // no recorded default gets Type.Missing.
                values[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : Type.Missing;
                continue;
            }
            values[i] = Value(parameters[i].ParameterType, args[i]);
        }
        return values;
    }

    static object Value(Type type, string text)
    {
        // The invariant culture makes "1.5" parse the same under any system locale.
        var c = CultureInfo.InvariantCulture;
        try
        {
            if (type == typeof(string)) return text;
            if (type == typeof(int)) return int.Parse(text, c);
            if (type == typeof(long)) return long.Parse(text, c);
            if (type == typeof(float)) return float.Parse(text, c);
            if (type == typeof(double)) return double.Parse(text, c);
            // Besides "true" and "false", 1 and 0 are accepted.
            if (type == typeof(bool)) return text == "1" ? true : text == "0" ? false : bool.Parse(text);
            // Everything up to the last dot is dropped and case is ignored, so "KeyCode.Space" and
            // "space" give the same value.
            if (type.IsEnum) return Enum.Parse(type, text.Substring(text.LastIndexOf('.') + 1), true);
            if (type == typeof(TimeSpan)) return TimeSpan.FromSeconds(double.Parse(text, c));
            // A colour is written as comma-separated bytes; "255,0,0" gives opaque red, with alpha
            // 255 filled in.
            if (type == typeof(Color32)) { var p = text.Split(','); return new Color32(byte.Parse(p[0]), byte.Parse(p[1]), byte.Parse(p[2]), p.Length > 3 ? byte.Parse(p[3]) : (byte)255); }
            if (type == typeof(GameObject)) return Find(text);
            if (typeof(Component).IsAssignableFrom(type))
                return Own(Find(text)).FirstOrDefault(type.IsInstanceOfType) ?? throw new CommandError(text + " has no " + type.Name);
        }
        catch (CommandError)
        {
            // Errors from Find keep their own message instead of becoming a parse error.
            throw;
        }
        catch (Exception)
        {
            // Any other parse failure becomes an input error. For an enum, the message lists the
            // allowed names.
            throw new CommandError("'" + text + "' is not a " + type.Name + (type.IsEnum ? " (" + string.Join(", ", Enum.GetNames(type)) + ")" : string.Empty));
        }
        throw new CommandError("can't type a " + type.Name + " argument");
    }

    static void Down(List<string> words)
    {
        string name = Arg(words, 1);
        var go = Find(name);
        Vector2 position = Centre(go);
        // The offset is applied only when both dx and dy are given; with a single extra word, the
        // centre is used.
        if (words.Count >= 4)
            position += new Vector2(Float(words[2]), Float(words[3]));
        pressed[go.name] = position;
        var data = Event(position, position, Vector2.zero);
        Send<IPointerDownHandler>(go, EventTriggerType.PointerDown, data, h => h.OnPointerDown(data));
    }

    static void Up(string name)
    {
        var go = Find(name);
        Vector2 position;
        if (!pressed.TryGetValue(go.name, out position))
            position = Centre(go);
        pressed.Remove(go.name);
        var data = Event(position, position, Vector2.zero);
        Send<IPointerUpHandler>(go, EventTriggerType.PointerUp, data, h => h.OnPointerUp(data));
        // The end-drag is sent only when a drag began while the finger was held, and it happens at
        // the release point.
        if (dragging.Remove(go.name))
            EndDrag(go, position, position, Vector2.zero);
    }

    static void Drag(List<string> words)
    {
        if (words.Count < 4)
            throw new CommandError("drag needs NAME dx dy");
        // Everything between the command word and the last two numbers is the name, so "drag Left
        // Stick 10 -5" drags "Left Stick" by (10, -5).
        var go = Find(string.Join(" ", words.Skip(1).Take(words.Count - 3)));
        var delta = new Vector2(Float(words[words.Count - 2]), Float(words[words.Count - 1]));
        Vector2 start;
        if (!pressed.TryGetValue(go.name, out start))
            start = Centre(go);
        var end = start + delta;
        bool held = pressed.ContainsKey(go.name);
        // When the finger is held, begin-drag is sent only on its first drag (Add returns false
        // after that). A drag with no finger held always begins, moves and ends in one command.
        if (!held || dragging.Add(go.name))
        {
            var begin = Event(start, start, Vector2.zero);
            Send<IBeginDragHandler>(go, EventTriggerType.BeginDrag, begin, h => h.OnBeginDrag(begin));
        }
        var drag = Event(end, start, delta);
        Send<IDragHandler>(go, EventTriggerType.Drag, drag, h => h.OnDrag(drag));
        if (held)
            pressed[go.name] = end;
        else
            EndDrag(go, start, end, delta);
    }

    static void EndDrag(GameObject go, Vector2 start, Vector2 end, Vector2 delta)
    {
        var finish = Event(end, start, delta);
        Send<IEndDragHandler>(go, EventTriggerType.EndDrag, finish, h => h.OnEndDrag(finish));
    }

    static Vector2 Centre(GameObject go)
    {
        // The centre is the transform's world x and y, with z dropped.
        var p = go.transform.position;
        return new Vector2(p.x, p.y);
    }

    static PointerEventData Event(Vector2 position, Vector2 pressPosition, Vector2 delta)
    {
        // The event belongs to no event system; it carries only positions and the delta.
        var data = new PointerEventData(null);
        data.position = position;
        data.pressPosition = pressPosition;
        data.delta = delta;
        return data;
    }

    static void Send<T>(GameObject go, EventTriggerType type, PointerEventData data, Action<T> handle) where T : class
    {
        foreach (var component in Own(go))
        {
            if (!IsActive(component))
                continue;
            var trigger = component as EventTrigger;
            if (trigger != null)
            {
                // The trigger list is copied first, so callbacks that change it do not disturb the
                // loop.
                foreach (var entry in trigger.triggers.ToList())
                    if (entry.eventID == type && entry.callback != null)
                        entry.callback.Invoke(data);
            }
            else if (component is T handler)
            {
                handle(handler);
            }
        }
    }

    static string Describe(Exception e)
    {
        while (e is TargetInvocationException && e.InnerException != null)
            e = e.InnerException;
        // The first non-empty line of the stack trace is shown as the place where the error
        // happened.
        string where = (e.StackTrace ?? string.Empty).Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0);
        return e.GetType().Name + ": " + e.Message + (where != null ? " (" + where + ")" : string.Empty);
    }

    static string Show(object value)
    {
        if (value == null) return "null";
        // An object is shown with its name, world position and Euler rotation.
        if (value is GameObject go) return go.name + " at " + go.transform.position + " rotation " + go.transform.eulerAngles;
        // Floats and doubles are formatted with the invariant culture to match how arguments are
        // read.
        if (value is float f) return f.ToString(CultureInfo.InvariantCulture);
        if (value is double d) return d.ToString(CultureInfo.InvariantCulture);
        return value.ToString();
    }

    static string Arg(List<string> words, int i)
    {
        if (i >= words.Count)
            throw new CommandError("missing argument; " + Help);
        return words[i];
    }

    static float Float(string text)
    {
        float value;
        // Accepts the same invariant format as call arguments, exponents included.
        if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            throw new CommandError("'" + text + "' is not a number");
        return value;
    }

    static T ParseEnum<T>(string text) where T : struct
    {
        T value;
        // Case is ignored, so "space" matches KeyCode.Space.
        if (!Enum.TryParse(text, true, out value))
            throw new CommandError("no " + typeof(T).Name + " named " + text);
        return value;
    }

    /// <summary>
    /// Words split by blanks; "double quotes" keep a word with blanks together.
    /// </summary>
    static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        // Quote marks toggle quoting and are not kept. "a b" gives one word a b, and "" gives an
        // empty word because any is set. An unclosed quote runs to the end of the line.
        foreach (char ch in line.Trim())
        {
            if (ch == '"')
            {
                quoted = !quoted;
                any = true;
            }
            else if (char.IsWhiteSpace(ch) && !quoted)
            {
                if (any) words.Add(word.ToString());
                word.Clear();
                any = false;
            }
            else
            {
                word.Append(ch);
                any = true;
            }
        }
        if (any) words.Add(word.ToString());
        return words;
    }
}
