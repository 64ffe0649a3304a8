/*
 * Turns text commands into actions on the stub engine's loaded scene. The constructor registers
 * the scene builders, resets the static time scale and quit flag, and queues the first scene,
 * which Engine.RunFrame builds and wakes at the start of the frame it runs. Run echoes the
 * command, then taps a button, sets a slider, runs frames for a given time or prints the scene and
 * saved prefs. Tap and slide run one frame afterwards, so their effects show in the next print.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's command runner: tap, slide, wait and print, as README.md describes them.
/// </summary>
public class Runner
{
    public Runner(string scene)
    {
        Scenes.Register();
        Time.timeScale = 1;
        Engine.Quitting = false;
        Application.LoadLevel(scene);
        Engine.RunFrame();
    }

    /// <summary>Runs one command and returns what it prints, its echo first.</summary>
    public string Run(string command)
    {
        var output = new StringBuilder("> " + command + "\n");
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // With a single word, or no object found by that name, target is null. The guarded tap and
        // slide cases are then skipped, and the plain tap and slide cases below report the error.
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words.FirstOrDefault())
        {
            case "tap" when target != null:
                var button = target.GetComponentInChildren<Button>();
                if (button == null || !button.interactable)
                    output.AppendLine(words[1] + " is not an interactable button");
                else
                    button.onClick.Invoke();
                // The frame runs even after a refused tap, so every tap advances game time by one
                // frame.
                Engine.RunFrame();
                break;
            case "slide" when target?.GetComponent<Slider>() != null && words.Length == 3 && float.TryParse(words[2], out var value):
                target.GetComponent<Slider>().value = value;
                Engine.RunFrame();
                break;
            case "wait" when words.Length > 1 && double.TryParse(words[1], out var seconds):
                // The key is held only during this wait; a missing or unknown key name holds none.
                Engine.HeldKey = words.Length > 2 && Enum.TryParse<KeyCode>(words[2], out var key) ? key : KeyCode.None;
                // The frame count is seconds divided by 1/60, rounded: "wait 0.5" runs 30 frames,
                // and "wait 0.01" runs 1, since 0.6 rounds up. The loop stops early once the game
                // quits.
                for (int frame = 0; frame < Math.Round(seconds / Engine.FrameLength) && !Engine.Quitting; frame++)
                    Engine.RunFrame();
                Engine.HeldKey = KeyCode.None;
                break;
            case "print":
                Print(output);
                break;
            case "tap":
            case "slide":
                output.AppendLine("no such object or slider: " + command);
                break;
            default:
                output.AppendLine("unknown command: " + command);
                break;
        }
        return output.ToString();
    }

    static void Print(StringBuilder output)
    {
        output.AppendLine("scene " + Engine.LoadedScene);
        foreach (var gameObject in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var position = gameObject.transform.position;
            output.Append($"{gameObject.name} x={position.x:0.##} y={position.y:0.##}:");
            foreach (var component in gameObject.GetComponents<Component>())
                output.Append(Describe(component));
            output.AppendLine();
        }
        output.AppendLine("prefs:");
        foreach (var pref in PlayerPrefs.All)
            output.AppendLine($"  {pref.Key}={pref.Value}");
    }

    /// <summary>
    /// Only these component types are described; any other, and an Image with no sprite, adds
    /// nothing. Text colour is shown only when it is not white.
    /// </summary>
    static string Describe(Component component) => component switch
    {
        Text text => $" Text \"{text.text}\"" + (text.color.Equals(Color.white) ? "" : $" color {text.color.r:0.##},{text.color.g:0.##},{text.color.b:0.##}"),
        Image image when (image.overrideSprite ?? image.sprite) != null => " Image " + (image.overrideSprite ?? image.sprite).name,
        SpriteRenderer renderer => " SpriteRenderer " + (renderer.enabled ? renderer.sprite?.name : "off"),
        Animator animator => " Animator" + (animator.enabled ? string.Concat(animator.bools.Where(b => b.Value).Select(b => " " + b.Key)) : " off"),
        AudioSource audio => " AudioSource" + (audio.isPlaying ? " playing " : " ") + audio.clip?.name + (audio.lastOneShot == null ? "" : " last " + audio.lastOneShot.name),
        Button button => button.interactable ? " Button" : " Button off",
        Slider slider => " Slider " + slider.value,
        FreeParallax parallax => " FreeParallax " + parallax.Speed,
        _ => "",
    };
}
