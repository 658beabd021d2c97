// Does the engine's part outside Unity: builds the scene that Unity would load, then runs one frame
// for each line of standard input and prints the state that a player would see after it.
using System.Globalization;
using System.Reflection;
using TMPro;
using UnityEngine;

// Build must come before the first frame; that first Engine.Frame then runs every Awake, before
// any Update.
Scene.Build();
// Each line, even an empty one, is one frame.
for (string line; (line = Console.ReadLine()) != null;)
{
    Scene.Frame(line);
    Console.WriteLine(Scene.State());
}

public static class Scene
{
    public static GameObject Selector, ClaimParent, Camera, TurnText, WinText;
    public static GameObject[] Boards;

    // The scene: its objects, their tags and their serialized fields.
    public static void Build()
    {
        // The object list is static; without this a second Build keeps the old scene, which tag
        // searches find first.
        Engine.Unload();
        Boards = new GameObject[27];
        for (int i = 0; i < 27; i++)
        {
            Boards[i] = new GameObject("Board " + i);
            Boards[i].AddComponent<MeshRenderer>();
        }
        WinText = new GameObject("Win Text");
        Selector = new GameObject("Selector") { tag = "Selector" };
        Serialize(Selector.AddComponent<Placer>(), ("redCube", new GameObject("Red")), ("blueCube", new GameObject("Blue")),
            ("textMesh", WinText.AddComponent<TextMeshProUGUI>()));
        Serialize(new GameObject("Boards") { tag = "Board" }.AddComponent<MaterialSwapper>(), ("boards1d", Boards),
            ("defaultMat", new Material { name = "default" }), ("selectedMat", new Material { name = "selected" }),
            ("redMat", new Material { name = "red" }), ("blueMat", new Material { name = "blue" }));
        ClaimParent = new GameObject("Claims") { tag = "ClaimParent" };
        Camera = new GameObject("Camera");
        Camera.AddComponent<MoveCam>();
        TurnText = new GameObject("Turn Text");
        TurnText.AddComponent<TextMeshProUGUI>();
        TurnText.AddComponent<ChangeText>();
    }

    /// <summary>
    /// Fills private instance fields by name, as Unity fills serialized fields; an unmatched name
    /// makes GetField return null and throws.
    /// </summary>
    static void Serialize(object component, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    // One frame from a line such as "q f Width=1 Height=-1": keys by their Unity names and axis values.
    public static void Frame(string line)
    {
        var keys = new HashSet<string>();
        var axes = new Dictionary<string, float>();
        // Words with exactly one '=' are axes, parsed with the invariant culture so "0.5" reads
        // the same in any locale; "a=b=c" counts as a key.
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            if (word.Split('=') is [var axis, var value])
                axes[axis] = float.Parse(value, CultureInfo.InvariantCulture);
            else
                keys.Add(word);
        Engine.Frame(keys, axes);
    }

    // Each board's material as one letter: d(efault), s(elected), r(ed), b(lue).
    public static string Materials() => string.Concat(Boards.Select(board => board.GetComponent<MeshRenderer>().material.name[0]));

    public static string State() =>
        $"{TurnText.GetComponent<TextMeshProUGUI>().text} | win: {WinText.GetComponent<TextMeshProUGUI>().text} | " +
        $"selector {Selector.transform.position} | camera {Camera.transform.position} | " +
        $"pieces {ClaimParent.transform.childCount} | boards {Materials()}";
}
