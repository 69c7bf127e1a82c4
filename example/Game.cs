// The start, in place of the engine's player: loads a scene (built in code by Scenes, since the
// scene files are not written) and plays it from typed commands, one a line.
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    const string Help = "commands: type NAME TEXT, pick NAME N, click NAME, tap, run N, show, quit";

    public static void Main(string[] args)
    {
        Console.WriteLine(Help);
        // The scene name comes from the first argument and defaults to "menu"; commands are then
        // read from standard input, one per line.
        Play(args.Length > 0 ? args[0] : "menu", Console.In);
    }

    public static void Play(string scene, TextReader input)
    {
        // The loader has to be set before the first Frame, because LoadScene only records the name
        // and the next Frame is what calls the loader to build the scene.
        Engine.loader = Scenes.Build;
        // Resetting the flag lets Play run again after an earlier quit; otherwise the command loop
        // would stop at once.
        Engine.quit = false;
        SceneManager.LoadScene(scene);
        // This first frame builds the pending scene, then runs Start and Update on its active
        // behaviours, so "show" has something to list before any command is typed.
        Engine.Frame();
        Commands(input);
    }

    public static void Commands(TextReader input)
    {
        string line;
        // The loop ends on a "quit" command, on anything that sets Engine.quit (such as
        // Application.Quit from a script), or at the end of input.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            // Split into at most three words, so the text for "type" keeps its spaces: "type input
            // hello world" gives the text "hello world". An empty line gives one empty word, which
            // falls to the help text.
            string[] words = line.Trim().Split(' ', 3);
            // A bad command, such as "pick" without a number or a name with no active object,
            // throws; Safe prints the error and the loop reads the next line.
            Engine.Safe(() => Command(words));
        }
    }

    // Typing, picking and clicking happen during a frame, so one frame runs after each.
    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "type":
                // "type NAME" with no text clears the field. Setting the field's text notifies its
                // listeners only when the text actually changes.
                Find(words[1]).GetComponent<TMP_InputField>().text = words.Length > 2 ? words[2] : string.Empty;
                Engine.Frame();
                break;
            case "pick":
                // This only sets the chosen index; no listener is told, so a script sees the new
                // value when it next reads it.
                Find(words[1]).GetComponent<TMP_Dropdown>().value = int.Parse(words[2]);
                Engine.Frame();
                break;
            case "click":
                Button button = Find(words[1]).GetComponent<Button>();
                // A click on a button that is not interactable does nothing, but the frame still
                // runs.
                if (button.interactable)
                {
                    button.onClick.Invoke();
                }
                Engine.Frame();
                break;
            case "tap":
                // A tap makes Input.GetMouseButtonDown(0) true for this one frame only.
                Engine.Frame(true);
                break;
            case "run":
                // "run 50" runs up to 50 frames, stopping early if a frame sets quit.
                for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
            case "quit":
                Engine.quit = true;
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    static GameObject Find(string name)
    {
        // Only active objects are searched, and the first one with that name in creation order
        // wins.
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    // Every active object with its text, colour, and a button's interactable.
    static void Show()
    {
        // Active objects are listed in creation order. Each line gets a part for every known
        // component the object has, so an input field with a button shows both.
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            string line = g.name;
            if (g.GetComponent<TMP_Text>() is TMP_Text text)
            {
                line += " \"" + text.text + "\" " + text.color;
            }
            if (g.GetComponent<TextMesh>() is TextMesh mesh)
            {
                line += " \"" + mesh.text + "\" " + mesh.color;
            }
            if (g.GetComponent<TMP_InputField>() is TMP_InputField field)
            {
                line += " [" + field.text + "]";
            }
            if (g.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
            {
                line += " value " + dropdown.value;
            }
            if (g.GetComponent<Image>() is Image image)
            {
                line += " " + image.color;
            }
            if (g.GetComponent<Camera>() is Camera camera)
            {
                line += " background " + camera.backgroundColor;
            }
            if (g.GetComponent<Button>() is Button button)
            {
                line += button.interactable ? " (button)" : " (button, not interactable)";
            }
            Console.WriteLine(line);
        }
    }
}
