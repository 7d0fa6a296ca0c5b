// Stand-in for Standard Assets' FirstPersonController, which this project made report what the player touched.
using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson {
  public class FirstPersonController : MonoBehaviour {
    public event Action<string> OnCollision;
    public void Touch(GameObject other) => OnCollision?.Invoke(other.name);
  }
}
