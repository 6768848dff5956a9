/*
 * The host's part: starts the engine stand-in on scene 0, turns the typed commands into what Unity
 * would do (button clicks, the push area's pointer down, the contacts physics would report,
 * frames, scene loads, the Facebook menus' buttons) and prints the screen.
 */
using System;
using System.Linq;
using System.Text;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Host
{
    public string Start(string dataPath)
    {
        Engine.Reset();
        Application.persistentDataPath = dataPath;
        Engine.SceneBuilder = Scenes.Build;
        Engine.Build(0);
        Engine.Frame();
        return Screen();
    }

    public string Run(string command)
    {
        var words = command.Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : "";
        string why = null;
        try
        {
            switch (words[0])
            {
                case "click":
                    var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.enabled && b.name == argument);
                    if (button == null) why = "no active button " + argument;
                    else Press(button.onClick);
                    break;
                case "tap":
                    var push = Object.FindObjectOfType<PushBallButton>();
                    if (push == null) why = "the push area is hidden";
                    else Press(() => push.OnPointerDown(new PointerEventData()));
                    break;
                case "hit":
                    why = Hit(argument);
                    break;
                case "fall":
                    why = Hit("floor");
                    break;
                case "wait":
                    if (!int.TryParse(argument, out var frames) || frames < 0) why = "wait takes a number of frames";
                    else for (int i = 0; i < frames; i++) Engine.Frame();
                    break;
                case "scene":
                    if (!int.TryParse(argument, out var scene) || scene < 0 || scene > 3) why = "the scenes are 0 to 3";
                    else { SceneManager.LoadScene(scene); Engine.Frame(); }
                    break;
                case "gui":
                    MenuBase.drawn.Clear();
                    MenuBase.pressed = argument;
                    Engine.Frame();
                    MenuBase.pressed = null;
                    if (!MenuBase.drawn.Contains(argument)) why = "no menu shows " + argument;
                    break;
                default:
                    why = "unknown command: " + command;
                    break;
            }
        }
        catch (Exception e)
        {
            Engine.Log("exception: " + e.GetType().Name + ": " + e.Message);
        }
        return why ?? Screen();
    }

    static void Press(Action onClick)
    {
        Engine.clicked = true;
        onClick?.Invoke();
        Engine.Frame();
    }

    // sends the message physics would send when the ball meets something
    static string Hit(string what)
    {
        var ball = GameObject.FindGameObjectWithTag("Ball");
        if (ball == null) return "no ball";
        var circle = Carousel<CircleBehavior>().FirstOrDefault();
        MonoBehaviour target;
        object argument = ball.GetComponent<Collider>();
        string message = "OnTriggerEnter";
        switch (what)
        {
            case "circle":
                target = circle;
                break;
            case "perfect":
                target = circle == null ? null : circle.transform.Cast<Transform>().Select(t => t.GetComponent<PerfectBehavior>()).FirstOrDefault(p => p != null && p.gameObject.activeInHierarchy);
                break;
            case "panel":
                target = Carousel<PanelBehavior>().FirstOrDefault();
                message = "OnCollisionEnter";
                argument = new Collision();
                break;
            case "trigger":
                var trigger = GameObject.FindGameObjectWithTag("Trigger");
                target = trigger == null ? null : ball.GetComponent<BallBehavior>();
                argument = trigger?.GetComponent<Collider>();
                break;
            case "floor":
                target = Object.FindObjectOfType<FalldownScript>();
                break;
            default:
                return "hit takes circle, perfect, panel or trigger";
        }
        if (target == null) return "nothing to hit: no " + what;
        Engine.Send(target, message, argument);
        Engine.Frame();
        return null;
    }

    // the carousel's circles or panels, in its order
    public static T[] Carousel<T>() where T : Component
        => (Object.FindObjectOfType<CarouselBehavior>()?.transform.Cast<Transform>() ?? new Transform[0]).Select(t => t.GetComponent<T>()).Where(c => c != null).ToArray();

    // the scene, each active Text, the active buttons, and what was logged since the last screen
    public string Screen()
    {
        var screen = new StringBuilder("scene " + Engine.scene + "\n");
        foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.enabled)) screen.Append(text.name + ": " + text.text + "\n");
        screen.Append("buttons:");
        foreach (var button in Object.FindObjectsOfType<Button>().Where(b => b.enabled))
        {
            var sprite = button.GetComponent<Image>()?.sprite;
            var marks = button.transform.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy && t.GetComponent<Text>() == null).Select(t => t.name).ToList();
            screen.Append(" " + button.name + (sprite == null ? "" : "[" + sprite.name + "]") + (marks.Count == 0 ? "" : "(" + string.Join(",", marks) + ")"));
        }
        screen.Append("\n");
        foreach (var line in Engine.log) screen.Append("log: " + line + "\n");
        Engine.log.Clear();
        return screen.ToString().TrimEnd('\n');
    }
}
