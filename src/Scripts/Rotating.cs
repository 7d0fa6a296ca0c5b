/*
 * Spins its object every frame at 10 × Speed degrees per second: about its up axis when isHeart is
 * set, otherwise about its right axis.
 */
using UnityEngine;

public class Rotating : MonoBehaviour
{
  private Transform RotateTransform;
  public bool RightToLeft;
  public float Speed;
  public bool isHeart;
  private int Sign;

  void Awake()
  {
    RotateTransform = transform;

    // Sign is read once here, so later changes to RightToLeft have no effect.
    Sign = RightToLeft ? 1 : -1;
  }

  // Update is called once per frame
  void Update()
  {
    if (isHeart) {
      transform.Rotate(transform.up * Sign * 10 * Speed * Time.deltaTime);
    } else {
      transform.Rotate (transform.right * Sign * 10 * Speed * Time.deltaTime);
    }

  }
}
