/*
 * Moves a first-person player from the keyboard and mouse. The mouse turns the camera, and
 * movement follows the camera's heading flattened to the ground. Shift switches between run and
 * walk speed, and Space pushes the rigidbody up.
 */
using UnityEngine;

public class UserController : MonoBehaviour
{
  public Rigidbody RigidBody;
  public Camera camera;
  public float RunSpeed = 5;
  public float WalkSpeed = 3;

  public KeyCode MoveLeft = KeyCode.A;
  public KeyCode MoveRight = KeyCode.D;
  public KeyCode MoveForward = KeyCode.W;
  public KeyCode MoveBack = KeyCode.S;
  public KeyCode MoveRun = KeyCode.LeftShift;
  public KeyCode MoveSit = KeyCode.LeftControl;
  public KeyCode MoveJump = KeyCode.Space;

  public float SensitivityX = 15f;
  public float SensitivityY = 15f;

  private Transform UserTransform;
  private Transform CameraTransform;
  private bool IsRun;
  private float CurrentSpeed;
  private float rotY;
  private Vector3 StartJump;

  void Awake() {
    UserTransform = transform;
    CameraTransform = camera.transform;
  }

  void Update()
  {
    IsRun = Input.GetKey(MoveRun);
    CurrentSpeed = IsRun ? RunSpeed : WalkSpeed;

    // Zeroing the x and z tilt keeps the body upright whatever the physics does.
    UserTransform.eulerAngles = new Vector3(0, UserTransform.eulerAngles.y, 0);

    var rotX = CameraTransform.localEulerAngles.y + Input.GetAxis("Mouse X") * SensitivityX;
    // Pitch is kept in a field and negated, so moving the mouse up looks up; yaw builds on the
    // camera's current angle.
    rotY += Input.GetAxis("Mouse Y") * SensitivityY;

    CameraTransform.localEulerAngles = new Vector3(-rotY, rotX, 0);

    var forward = CameraTransform.forward;
    // Dropping y and normalising keeps ground speed the same whatever the pitch.
    forward.y = 0;

    if (Input.GetKey(MoveForward)) {
      UserTransform.position += forward.normalized * CurrentSpeed * Time.deltaTime;
    }
    if (Input.GetKey(MoveBack)) {
      // Back and sideways moves use half speed; for example, walking at 3 gives 1.5 units per
      // second.
      UserTransform.position -= forward.normalized * (CurrentSpeed / 2) * Time.deltaTime;
    }
    if (Input.GetKey(MoveRight)) {
      UserTransform.position += CameraTransform.right.normalized * (CurrentSpeed / 2) * Time.deltaTime;
    }
    if (Input.GetKey(MoveLeft)) {
      UserTransform.position -= CameraTransform.right.normalized * (CurrentSpeed / 2) * Time.deltaTime;
    }
    if (Input.GetKeyDown(MoveJump)) {
      RigidBody.AddForce(UserTransform.up * RunSpeed, ForceMode.Impulse);
    }
  }
}
