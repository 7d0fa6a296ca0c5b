/*
 * Runs a rising-water round. Space starts play and the water climbs until it reaches WaterMax, or
 * until the player touches water or the heart. Then time freezes and a lose or win screen shows.
 * Collisions only set flags: FixedUpdate turns those flags into screens, and Update moves the
 * water, updates the countdown and handles the Space reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using System;

public class GameController : MonoBehaviour {
  public Vector3 StartPosUser;

  public GameObject Water;

  public float WaterSpeed;
  public float WaterMax;
  public float WaterStart;

  public Text RemainingTimeText;
  public Text LoseJokesText;
  public FirstPersonController FPC;

  public GameObject GameOverScreen;
  public GameObject StartGameScreen;
  public GameObject WinGameScreen;

  private bool IsWaterOver;
  private bool IsGameOver;

  static GameController Instance;
  private float Second;
  private Vector3 LastWaterPosition;
  private int RemainingTime;
  private bool IsGameStarted;
  private bool IsWin;
  private string[] Jokes = {
    "HA-HA-HA.\nHumans are shift",
    "And it's all?\nWimp.",
    "Robot homini lupus est.\nArrrr"
  };

  private void Awake() {
    Instance = this;
    DontDestroyOnLoad(gameObject);

    IsGameOver = false;

    // Collision names from the controller end the round: "Water" ends it as a loss and "Heart" as
    // a win.
    FPC.OnCollision += OnUserCollision;
    LastWaterPosition = Water.transform.localPosition;

    StartGameScreen.SetActive(true);
  }

  private void OnUserCollision(string value) {
    if (value == "Water") {
      IsGameOver = true;
    }
    if (value == "Heart") {
      IsGameOver = true;
      IsWin = true;
    }
  }

  public static GameController GetInstance() {
    return Instance;
  }

  private void FixedUpdate() {
    StartGameScreen.SetActive(!IsGameStarted);

    if (IsGameOver) {
      // With timeScale at zero Unity stops calling FixedUpdate, so one joke is picked per game
      // over.
      Time.timeScale = 0f;
      LoseJokesText.text = Jokes[UnityEngine.Random.Range(0, Jokes.Length)];

      if (!IsWin) {
        GameOverScreen.SetActive(true);
      } else {
        WinGameScreen.SetActive(true);
      }
    }
  }

  private void Update() {
    if (Input.GetKeyDown(KeyCode.Space)) {
      IsGameStarted = true;
      GameOverScreen.SetActive(false);
      WinGameScreen.SetActive(false);
      StartGameScreen.SetActive(false);
    }


    if (IsGameStarted && !IsGameOver) {
      Second += Time.deltaTime;
      // Each second the rise target is re-based on the current height, so the water eases toward a
      // point WaterSpeed / 10 above where it stood.
      if (Second >= 1) {
        LastWaterPosition = Water.transform.localPosition;
        Second = 0f;
      }

      // yVelocity restarts at zero each frame, so SmoothDamp moves only part of the remaining gap
      // per frame.
      float yVelocity = 0.0F;

      Water.transform.localPosition = new Vector3(Water.transform.localPosition.x,
        Mathf.SmoothDamp(Water.transform.localPosition.y, LastWaterPosition.y + (WaterSpeed / 10), ref yVelocity, Time.deltaTime * 4),
        Water.transform.localPosition.z);

      IsWaterOver = Water.transform.localPosition.y >= WaterMax;

      if (IsWaterOver) {
        IsGameOver = true;
      }

      // Seconds left are the height still to rise times ten; for example, WaterMax 5 with the
      // water at 3.2 gives 18.
      RemainingTime = (int)((WaterMax - Water.transform.localPosition.y) * 10);
      RemainingTimeText.text = "Remaining: " + RemainingTime + " s.";
    } else {
      // Space pressed before the start sets IsGameStarted above, so only a game over reaches this
      // reset. It puts the water and player back, clears the flags and unfreezes time.
      if (Input.GetKeyDown(KeyCode.Space)) {
        Water.transform.localPosition = new Vector3(Water.transform.localPosition.x, WaterStart, Water.transform.localPosition.z);
        LastWaterPosition = Water.transform.localPosition;
        Second = 0f;

        FPC.gameObject.transform.position = StartPosUser;
        GameOverScreen.SetActive(false);
        IsGameOver = false;
        IsWin = false;
        Time.timeScale = 1;
      }
    }
  }
}
