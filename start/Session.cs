/*
 * Runs the game from text commands. The constructor empties the engine, routes the log to the
 * reply writer, points the data folder and PlayerPrefs at dataFolder, builds the scene and steps
 * one frame so pending Start calls have run. Execute turns each line into game time, input state
 * or a printout. Clicks and typing are handed to the frame that Execute then steps, where they run
 * after Start and FixedUpdate and before Update. Key and mouse commands change input before that
 * frame begins. Find and Show both walk the roots and then GetComponentsInChildren, so a click's
 * index follows the order the screen listing prints.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: a fresh scene over a data folder, and the typed commands that a player's
/// hands would give it (wait, click, type, key, hold, mouse, release, screen).
/// </summary>
public class Session
{
    public readonly GameScene scene;
    private readonly TextWriter output;

    public Session(string dataFolder, TextWriter output)
    {
        this.output = output;
        // Reset comes before Build because it empties the engine's object lists, and anything
        // registered before it would be forgotten.
        Engine.Reset();
        Debug.output = output;
        // SetDataPath reloads PlayerPrefs from the folder, so it must precede Build.
        Application.SetDataPath(dataFolder);
        scene = new GameScene();
        scene.Build();
        Engine.Step();
    }

    /// <summary>The game closes as on quitting: every object is disabled, then every one destroyed.</summary>
    public void Close()
    {
        // Roots are fetched once. Every object is deactivated first so each OnDisable runs while
        // the whole scene still exists, and only then is anything destroyed.
        GameObject[] roots = SceneManager.GetActiveScene().GetRootGameObjects();
        foreach (GameObject root in roots)
        {
            root.SetActive(false);
        }
        foreach (GameObject root in roots)
        {
            UnityEngine.Object.DestroyImmediate(root);
        }
    }

    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ');
        Action input = null;
        switch (words[0])
        {
            // A blank line trims and splits to one empty word and returns before stepping, so it
            // costs no frame.
            case "":
                return;
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "click":
                // The count is 1-based, e.g. "click Buy 2" presses the second Buy button; a count
                // of 0 or less never matches.
                input = () => Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                break;
            case "type":
                // The line is split again into at most three parts so the text keeps its spaces:
                // "type Name hello world" gives parts[2] = "hello world", and with no text the
                // field receives an empty string.
                string[] parts = line.Trim().Split(new[] { ' ' }, 3);
                input = () => Type(parts[1], parts.Length > 2 ? parts[2] : "");
                break;
            case "key":
                Input.PressKey(Key(words[1]));
                break;
            case "hold":
                Input.HoldKey(Key(words[1]));
                break;
            case "mouse":
                Input.HoldMouse(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                break;
            case "release":
                if (words.Length > 1) Input.ReleaseKey(Key(words[1]));
                else Input.ReleaseMouse();
                break;
            case "screen":
                output.Write(Show());
                return;
            default:
                output.WriteLine("Unknown command: " + words[0]);
                return;
        }
        // A click or an edit happens inside the frame, as the event system's, so what it destroys is gone before the next one.
        Engine.Step(input);
    }

    private static KeyCode Key(string name)
    {
        // The parse ignores case, so "space" and "Space" both give KeyCode.Space; an unknown name
        // throws ArgumentException from Enum.Parse.
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    private void Click(string name, int n)
    {
        Button button = Find<Button>(name, n);
        if (button == null) output.WriteLine("No button " + name);
        else button.Press();
    }

    private void Type(string name, string text)
    {
        TMP_InputField field = Find<TMP_InputField>(name, 1);
        if (field == null) output.WriteLine("No text field " + name);
        else field.Type(text);
    }

    /// <summary>The n-th active GameObject called name, in hierarchy order, that holds a T.</summary>
    private static T Find<T>(string name, int n) where T : Component
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                if (t.name != name) continue;
                T found = t.GetComponent<T>();
                // The counter only drops on objects that hold a T, so same-named objects without
                // one don't use up n.
                if (found != null && --n == 0) return found;
            }
        }
        return null;
    }

    private static string Position(Vector3 p)
    {
        // Drops z and rounds to one decimal in a fixed culture, e.g. (2.04, -3, 5) prints "(2.0,
        // -3.0)".
        return "(" + p.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.0", CultureInfo.InvariantCulture) + ")";
    }

    /// <summary>Every active text, bar, field, pictured image and button, body, build, piece and drop, in hierarchy order.</summary>
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                foreach (Component c in t.GetComponents<Component>())
                {
                    // The else-if chain gives each component at most one line, so order decides
                    // overlaps: a Filled Image prints as a bar, never as an image. Only the text,
                    // field, bar, image and button cases check enabled.
                    if (c is TMP_Text text && text.enabled) sb.AppendLine("text " + t.name + ": " + text.text);
                    else if (c is Text label && label.enabled) sb.AppendLine("text " + t.name + ": " + label.text);
                    else if (c is TMP_InputField field && field.enabled) sb.AppendLine("field " + t.name + ": " + field.text);
                    else if (c is Slider slider && slider.enabled) sb.AppendLine("bar " + t.name + ": " + slider.value + "/" + slider.maxValue);
                    else if (c is Image image && image.enabled && image.type == Image.Type.Filled) sb.AppendLine("bar " + t.name + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                    else if (c is Image icon && icon.enabled && icon.sprite != null) sb.AppendLine("image " + t.name + ": " + icon.sprite.name);
                    else if (c is Player body) sb.AppendLine("body " + body.name + " at " + Position(body.transform.position) + " health " + body.healthSetter.health + "/" + body.healthSetter.maxHealth);
                    else if (c is Piece piece) sb.AppendLine("piece at " + Position(piece.transform.position));
                    else if (c is Drop drop) sb.AppendLine("drop " + drop.dropData.dropItem.collectableType.value + " at " + Position(drop.transform.position));
                    else if (c is TargetBuild build) sb.AppendLine("build " + build.name + " at " + Position(build.transform.position) + " health " + build.healthSetter.health + "/" + build.healthSetter.maxHealth);
                    else if (c is Button button && button.enabled) sb.AppendLine("button " + t.name + (button.interactable ? "" : " (locked)"));
                }
            }
        }
        return sb.ToString();
    }
}
