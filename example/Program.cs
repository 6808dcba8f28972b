/*
 * Builds a complete scene in code: a camera, four text labels on a GameState, a table with a
 * circular edge, a cue body with its arrow, five balls and four holes. It then reads commands from
 * standard input, one per line, and prints a one-line summary after each. A mouse command sets
 * Input and runs one engine frame, wait runs many frames, and hit hands one contact pair into a
 * single frame. SetUp must run before Run, because Run and Show read the static game, cue and
 * arrow fields that SetUp fills.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the table as the scene would, runs the lines typed and prints what the player sees.
/// </summary>
public static class Program
{
    static GameState game;
    static GameObject cue;
    static GameObject arrow;

    public static void Main()
    {
        SetUp();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    public static void SetUp()
    {
        Engine.Reset();
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        game = new GameObject("GameState").AddComponent<GameState>();
        game.scoreCount = Label("Score", "0");
        game.shotsCount = Label("Shots", "0");
        game.penaltiesCount = Label("Penalties", "0");
        game.gameOverLabel = Label("GameOverLabel", "");

        var table = new GameObject("Table");
        table.AddComponent<Rigidbody2D>();
        table.AddComponent<EdgeCollider2D>();
        // The tests read back 4.5 as the squared length 20.25 of every edge point.
        table.AddComponent<CircleEdgeCollider2D>().Radius = 4.5f;

        cue = Body("Cue", 0, 2.5f);
        // With drag 2, each 0.02 s physics step scales the velocity by 1 / 1.04.
        cue.AddComponent<Rigidbody2D>().drag = 2;
        cue.AddComponent<LineRenderer>();
        cue.AddComponent<MeshRenderer>();
        arrow = new GameObject("Arrow");
        arrow.AddComponent<MeshRenderer>();
        // The arrow and force are set before the first Engine.Frame, and that frame is what calls
        // Start on the new script.
        Cue script = cue.AddComponent<Cue>();
        script.arrow = arrow;
        script.force = 150;

        Ball("Red1", BallColour.Colour.Red, -1, 0);
        Ball("Red2", BallColour.Colour.Red, 0, 0);
        Ball("Red3", BallColour.Colour.Red, 1, 0);
        Ball("Black", BallColour.Colour.Black, 0, -2);
        Ball("YellowBall", BallColour.Colour.Yellow, 0, 1);
        // This second YellowBall is removed from the scene by Register, so it serves only as the
        // loaded resource; hit and Show see the one at (0, 1).
        Resources.Register("YellowBall", Ball("YellowBall", BallColour.Colour.Yellow, 0, 0));
        for (int i = 0; i < 4; i++)
            Body("Hole" + (i + 1), i % 2 == 0 ? 3.1f : -3.1f, i < 2 ? 3.1f : -3.1f).AddComponent<Hole>();
    }

    static GameObject Label(string name, string text)
    {
        var label = new GameObject(name);
        label.AddComponent<Text>().text = text;
        return label;
    }

    static GameObject Body(string name, float x, float y)
    {
        var body = new GameObject(name);
        body.transform.position = new Vector3(x, y, 0);
        // Find looks only at Collider2D owners, so only bodies built here can be named in a hit
        // command.
        body.AddComponent<Collider2D>();
        return body;
    }

    static GameObject Ball(string name, BallColour.Colour colour, float x, float y)
    {
        GameObject ball = Body(name, x, y);
        ball.AddComponent<Rigidbody2D>().drag = 2;
        ball.AddComponent<BallColour>().colour = colour;
        return ball;
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        if ((command == "down" || command == "drag" || command == "up") && words.Length == 3
            && Number(words[1], out float x) && Number(words[2], out float y))
        {
            Input.mousePosition = new Vector3(x, y, 0);
            // Both down and drag hold the button, and only up releases it; a click therefore needs
            // two lines, because the engine reads a press or a release against the previous frame.
            Input.button = command != "up";
            Engine.Frame();
        }
        else if (command == "wait" && words.Length == 2 && Number(words[1], out float seconds))
        {
            // For example, 0.7 s gives 35 frames of 0.02 s; a zero or negative time runs no frame
            // but still prints the state.
            for (int i = (int)Math.Round(seconds / Engine.Step); i > 0; i--)
                Engine.Frame();
        }
        else if (command == "hit" && words.Length == 3)
        {
            GameObject a = Find(words[1]), b = Find(words[2]);
            // A name that is absent gives null, which converts to false; if both are missing, the
            // first name is reported.
            if (!a || !b)
                return "no body named " + (a ? words[2] : words[1]) + " in the scene";
            Engine.Frame((a, b));
        }
        else
        {
            // A wrong word count or an unreadable number also lands here, and no frame runs.
            return "cannot read: " + line;
        }
        return Show();
    }

    static bool Number(string word, out float number)
    {
        // The invariant culture makes "0.5" parse the same way under any system locale.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    static GameObject Find(string name)
    {
        // If two objects share a name, the one added first wins.
        return UnityEngine.Object.FindObjectsOfType<Collider2D>().Select(c => c.gameObject).FirstOrDefault(g => g.name == name);
    }

    static string Show()
    {
        // Newlines are folded into spaces so the summary stays on one line.
        string label = Text(game.gameOverLabel).Replace('\n', ' ');
        // The ordinal sort gives a stable list, for example "Black Red1 Red2 Red3 YellowBall".
        var balls = UnityEngine.Object.FindObjectsOfType<BallColour>().Select(b => b.gameObject.name).OrderBy(n => n, StringComparer.Ordinal);
        return "shots " + Text(game.shotsCount) + " | penalties " + Text(game.penaltiesCount) + " | score " + Text(game.scoreCount)
            + " | label " + (label == "" ? "-" : label) + " | arrow " + Where(arrow) + " | cue " + Where(cue)
            + " | balls " + string.Join(" ", balls);
    }

    static string Text(GameObject gameObject)
    {
        return gameObject.GetComponent<Text>().text;
    }

    static string Where(GameObject gameObject)
    {
        Vector3 p = gameObject.transform.position;
        // A disabled renderer prints "off" instead of the position, so a hidden arrow or cue shows
        // as off.
        return gameObject.GetComponent<MeshRenderer>().enabled ? string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", p.x, p.y) : "off";
    }
}
