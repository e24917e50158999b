// The start: does the engine's part on the stand-in in stubs/. It builds the game's scene from src/'s
// classes and runs its frames from the lines typed on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static Controller Controller;
    public static Player Player;
    public static Text Score;
    public static Transform Camera;

    public static void Main()
    {
        Load();
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }

    public static void Load()
    {
        // Made before the scene loads, so that they stand outside it as assets do.
        var prefabs = new[] { 0.05f, 0.1f }.Select(speed => Set(Make(0, "Pipe").AddComponent<Escenario>(), "Speed", speed).gameObject).ToList();
        SceneManager.Register("Game", () =>
        {
            Controller = Make(10, "Controller").AddComponent<Controller>();
            var pipes = prefabs.Select(p => Set(Make(0).AddComponent<Pipes>(), "Canerias", new List<GameObject> { p })).ToList();
            var bird = Make(0, "Player");
            bird.AddComponent<Rigidbody2D>();
            bird.AddComponent<CircleCollider2D>();
            Player = Set(Set(Set(bird.AddComponent<Player>(), "controller", Controller), "JumpSpeed", 300f), "Spawn", Make(-3).transform);
            Score = Make(0).AddComponent<Text>();
            Set(Set(Set(Controller, "Pipes", pipes), "player", Player), "text", Score);
            var follow = Make(0).AddComponent<CameraFollow>();
            follow.target = bird.transform;
            follow.offset = new Vector3(0, 0, -10);
            Camera = follow.transform;
            Make(0).AddComponent<Limiter_FPS>();
        });
        SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    // A line is one frame, or N frames where it holds a number N; its words act on the first.
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        foreach (var word in words)
            if (int.TryParse(word, out int number)) frames = number;
        if (words.Contains("space")) Input.keyDown = KeyCode.Space;
        if (words.Contains("click")) Input.buttonDown = 0;
        if (words.Contains("coin")) Player.SendMessage("OnTriggerEnter2D", Make(0, "Coin").AddComponent<CircleCollider2D>());
        if (words.Contains("pipe")) Player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Make(0, "Pipe") });
        for (int i = 0; i < frames; i++) Engine.Frame();
        var player = Player.transform;
        return $"score {Score.text} fase {Controller.GetFase()} player {Show(player.position)} scale {player.localScale.x}"
            + $" camera {Show(Camera.position)} obstacles {Component.FindObjectsOfType<Escenario>().Length}";
    }

    static string Show(Vector3 v) => $"({v.x:0.##}, {v.y:0.##})";

    static GameObject Make(float x, string tag = null)
    {
        var made = new GameObject { tag = tag };
        made.transform.position = new Vector3(x, 0);
        return made;
    }

    // Sets a private [SerializeField] field by name, as Unity's serialization does.
    static T Set<T>(T target, string field, object value)
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }
}
