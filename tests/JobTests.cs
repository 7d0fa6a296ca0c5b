/*
 * xUnit tests that play short input scripts through a new Scene for each test, since xUnit builds
 * a new class instance per fact. They check the printed snapshot, controller fields and
 * Time.timeScale.
 */
using UnityEngine;
using Xunit;

public class JobTests {
  Scene scene = new Scene();

  [Fact]
  public void StartScreenShowsUntilSpace() {
    scene.Play("");
    Assert.Same(scene.Game, GameController.GetInstance());
    Assert.Contains("screens [StartGameScreen]", $"{scene}");
    scene.Play("Space");
    Assert.Contains("screens []", $"{scene}");
  }

  [Fact]
  public void WaterRisesUntilTheFloodEndsTheRound() {
    scene.Play("50");
    Assert.Contains("water 0.000", $"{scene}");
    // Space starts the round, and the 50 frames that follow are one second of rising water.
    scene.Play("Space 50");
    Assert.InRange(scene.Water.transform.position.y, 0.09f, 0.1f);
    Assert.Equal("Remaining: 9 s.", scene.Game.RemainingTimeText.text);
    // 600 more frames, twelve seconds, outlast the remaining time.
    scene.Play("600");
    Assert.Contains("screens [GameOverScreen]", $"{scene}");
    Assert.Contains(scene.Game.LoseJokesText.text, new[] { "HA-HA-HA.\nHumans are shift", "And it's all?\nWimp.", "Robot homini lupus est.\nArrrr" });
    Assert.Equal(0, Time.timeScale);
  }

  [Fact]
  public void TouchingWaterLosesAndTheHeartWins() {
    scene.Play("2 Water");
    Assert.Contains("screens [StartGameScreen GameOverScreen]", $"{scene}");
    // A new Scene resets the stub's static object list, so the heart touch starts from a fresh
    // game.
    scene = new Scene();
    scene.Play("2 Heart");
    Assert.Contains("screens [StartGameScreen WinGameScreen]", $"{scene}");
  }

  [Fact]
  public void SpaceRestartsOnlyAnEndedRound() {
    scene.Play("50 W");
    // Space during a running round must leave the water where it is.
    scene.Play("Space");
    Assert.NotEqual(0, scene.Water.transform.position.y);
    scene.Play("2 Water");
    // After the water touch has ended the round, the same key resets water, player position and
    // time scale.
    scene.Play("Space");
    Assert.Equal(0, scene.Water.transform.position.y);
    Assert.Equal(scene.Game.StartPosUser, scene.Player.transform.position);
    Assert.Contains("screens []", $"{scene}");
    Assert.Equal(1, Time.timeScale);
  }

  [Fact]
  public void HeartSpinsAboutUpAndPlatformAboutRight() {
    scene.Play("50");
    // Heart Speed 2 and platform Speed 1 are expected to give these angles after one second.
    Assert.Contains("heart (0.00, 20.00, 0.00) platform (-10.00, 0.00, 0.00)", $"{scene}");
  }

  [Fact]
  public void KeysAndMouseMoveThePlayer() {
    // Mouse values last only for this line's one frame, because the next line resets them to 0.
    scene.Play("MouseX=6 MouseY=-2");
    scene.Play("50 W");
    Assert.Contains("player (3.00, 1.00, -0.00) camera (30.00, 90.00, 0.00)", $"{scene}");
    scene.Play("50 W LeftShift");
    scene.Play("50 S");
    scene.Play("50 D");
    Assert.Contains("player (6.50, 1.00, -1.50)", $"{scene}");
    scene.Play("Space");
    // A single Space frame should leave an upward velocity of 5.
    Assert.Contains("velocity (0.00, 5.00, 0.00)", $"{scene}");
  }

  [Fact]
  public void WaterWavesWithinItsBandAndDisablingRestoresTheMesh() {
    var mesh = scene.Water.GetComponent<MeshFilter>().sharedMesh;
    var start = mesh.vertices;
    scene.Play("100");
    Assert.NotEqual(start, mesh.vertices);
    Assert.All(mesh.vertices, v => Assert.InRange(v.y, -0.01f, 0.21f));
    // Turning the water off sends OnDisable, after which the mesh must hold its starting vertices
    // again.
    scene.Water.SetActive(false);
    Assert.Equal(start, mesh.vertices);
  }
}
