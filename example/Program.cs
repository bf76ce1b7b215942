using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scenes, runs frames and passes on clicks, keys and touches.
/// </summary>
public static class Host
{
    public static void Boot(string prefsPath = null)
    {
        if (prefsPath != null) PlayerPrefs.path = prefsPath;
        Scenes.Register();
        UnityEngine.Random.InitState(1);
        Engine.Start("Entrance");
        Engine.Frame();
    }

    /// <summary>Carries out one command line and returns the screen after it.</summary>
    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1));
        int loads = Engine.sceneLoads;
        switch (words.FirstOrDefault())
        {
            case "click":
                Button button = Engine.Components<Button>().FirstOrDefault(b => b.name == rest);
                if (button == null) return "No button: " + rest + "\n" + Screen();
                if (button.enabled && button.IsInteractable()) button.onClick.Invoke();
                Engine.Frame();
                break;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(words[1], true);
                Input.Press(key);
                Engine.Run(words.Length > 2 ? Number(words[2]) : Engine.frameTime);
                Input.Release(key);
                break;
            case "touch":
                TouchArea area = Engine.Components<TouchArea>().FirstOrDefault();
                Button areaButton = area == null ? null : area.GetComponent<Button>();
                if (areaButton != null && areaButton.enabled) area.controller.Rope(new Vector2(Number(words[1]), Number(words[2])));
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(Number(words[1]));
                break;
            default:
                return "Commands: click NAME, key KEY [SECONDS], touch X Y, wait SECONDS\n" + Screen();
        }
        // A scene loaded by the command shows after its first frame, once its scripts have started.
        if (Engine.sceneLoads != loads) Engine.Frame();
        return Screen();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// What the engine would draw: the scene's name, each active Text as "ObjectName: text" (with its
    /// alpha when faded), each unit's place and hp, each bar's block fills and each Image's sprite.
    /// </summary>
    public static string Screen() =>
        string.Join("\n", new[] { "== " + Engine.sceneName }
            .Concat(Engine.Components<Text>().Where(t => t.enabled).Select(t => t.name + ": " + t.text.Replace("\n", " ") + Faded(t.transform)))
            .Concat(Engine.Components<BasicUnit>().Select(u => u.name + " at " + Format(u.transform.position.x, "0.0;-0.0;0.0") + ", " + Format(u.transform.position.y, "0.0;-0.0;0.0") + " hp " + Format(u.hp, "0.#") + "/" + Format(u.maxHp, "0.#")))
            .Concat(Engine.Components<ObjectBarDisplay>().Select(b => b.name + ": " + string.Join(" ", b.displayContainer.GetComponentsInChildren<TargetImage>().Select(i => Format(i.target.fillAmount, "0.##")))))
            .Concat(Engine.Components<Image>().Where(i => i.enabled && i.sprite != null).Select(i => i.name + " [" + i.sprite.name + "]")));

    static string Format(float value, string format) => value.ToString(format, CultureInfo.InvariantCulture);

    /// <summary>" (alpha A)" when the CanvasGroups over this object, its own included, fade it.</summary>
    static string Faded(Transform t)
    {
        float alpha = 1;
        for (; t != null; t = t.parent)
        {
            CanvasGroup g = t.GetComponent<CanvasGroup>();
            if (g != null) alpha *= g.alpha;
        }
        return alpha < 1 ? " (alpha " + Format(alpha, "0.##") + ")" : "";
    }

    public static void Main(string[] args)
    {
        Boot(args.FirstOrDefault());
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(Do(line));
        }
    }
}
