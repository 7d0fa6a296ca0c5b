/*
 * Reads lines from standard input, replays each one as held keys, mouse movement and touches over
 * a number of frames, and prints a one-line snapshot of the game state after each line. Scene
 * builds a small world on the stub engine: player, water, heart, platform, a game controller and
 * three screens, all linked through public fields. Play turns one line into input settings and
 * steps the engine once per frame. ToString reads the results back from the objects and the
 * controller's texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

var scene = new Scene();
for (string line; (line = Console.ReadLine()) != null;) {
  scene.Play(line);
  Console.WriteLine(scene);
}

public class Scene {
  public GameController Game;
  public GameObject Player, Water, Heart, Platform;
  public Camera Camera;

  public Scene() {
    // The stub engine keeps its object list and Awake flag in static fields, so this reset has to
    // run before any object is created. Without it, objects from an earlier Scene would keep
    // getting frames.
    GameObject.NewScene();
    Player = new GameObject("Player");
    var user = Player.AddComponent<UserController>();
    user.RigidBody = Player.AddComponent<Rigidbody>();
    user.camera = Camera = new GameObject("Camera").AddComponent<Camera>();
    Water = new GameObject("Water");
    // Three vertices with heights 0, 0.2 and 0.1. The snapshot prints the first vertex's height.
    Water.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0.2f, 0), new Vector3(0, 0.1f, 1) } };
    Water.AddComponent<WaterControl>();
    Heart = new GameObject("Heart");
    var heart = Heart.AddComponent<Rotating>();
    heart.isHeart = heart.RightToLeft = true;
    heart.Speed = 2;
    Platform = new GameObject("Platform");
    Platform.AddComponent<Rotating>().Speed = 1;

    Game = new GameObject("GameController").AddComponent<GameController>();
    Game.Water = Water;
    Game.FPC = Player.AddComponent<FirstPersonController>();
    Game.WaterSpeed = Game.WaterMax = 1;
    Game.WaterStart = 0;
    Player.transform.position = Game.StartPosUser = new Vector3(0, 1, 0);
    Game.RemainingTimeText = new GameObject("RemainingTime").AddComponent<Text>();
    Game.LoseJokesText = new GameObject("LoseJokes").AddComponent<Text>();
    Game.GameOverScreen = Screen("GameOverScreen");
    Game.StartGameScreen = Screen("StartGameScreen");
    Game.WinGameScreen = Screen("WinGameScreen");
  }

  /// <summary>
  /// A screen has only a Transform, so turning it off here sends no messages.
  /// </summary>
  static GameObject Screen(string name) {
    var screen = new GameObject(name);
    screen.SetActive(false);
    return screen;
  }

  public void Play(string line) {
    int frames = 1;
    float mouseX = 0, mouseY = 0;
    GameObject touched = null;
    var keys = new List<KeyCode>();
    foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
      // A bare integer sets the frame count, and a later one replaces an earlier one. For example,
      // "Space 50" holds Space for 50 frames. A word that is not a key name makes Enum.Parse
      // throw.
      if (int.TryParse(word, out var count)) frames = count;
      else if (word.StartsWith("MouseX=")) mouseX = float.Parse(word[7..]);
      else if (word.StartsWith("MouseY=")) mouseY = float.Parse(word[7..]);
      else if (word is "Water" or "Heart") touched = word == "Water" ? Water : Heart;
      else keys.Add(Enum.Parse<KeyCode>(word));
    }
    for (int i = 0; i < frames; i++) {
      // The same keys are set every frame, so from the second frame on the previous and current
      // key sets match. GetKeyDown is therefore true only on a line's first frame, and only for a
      // key that was not held at the end of the previous line.
      Input.Set(keys.ToArray(), mouseX, mouseY);
      // Each frame is 0.02 s, so 50 frames make one second.
      GameObject.Frame(0.02f);
      // The touch is reported after that frame's updates and is repeated on every frame of the
      // line.
      if (touched != null) Game.FPC.Touch(touched);
    }
  }

  public override string ToString() {
    var screens = new[] { Game.StartGameScreen, Game.GameOverScreen, Game.WinGameScreen }.Where(s => s.activeSelf).Select(s => s.name);
    // The joke text is null until set, which prints as empty brackets.
    return $"{Game.RemainingTimeText.text} water {Water.transform.position.y:0.000} screens [{string.Join(" ", screens)}] joke [{Game.LoseJokesText.text?.Replace('\n', ' ')}]"
      + $" player {Player.transform.position} camera {Camera.transform.eulerAngles} velocity {Player.GetComponent<Rigidbody>().velocity}"
      + $" heart {Heart.transform.eulerAngles} platform {Platform.transform.eulerAngles} vertex {Water.GetComponent<MeshFilter>().sharedMesh.vertices[0].y:0.000}";
  }
}
