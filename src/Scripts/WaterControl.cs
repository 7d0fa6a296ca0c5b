/*
 * Makes a water mesh bob. Each vertex moves up or down at a fixed rate and turns back when it
 * leaves the height band measured at Start, and the original vertices are restored on disable. It
 * edits the shared mesh, so every object using that mesh sees the motion.
 */
using UnityEngine;

public class WaterControl : MonoBehaviour
{
  private Mesh WaterMesh;
  private Vector3[] Vertices;
  private Vector3[] StartVertices;
  private Vector3[] StartPositions;
  private int[] Sign;
  private float MinHeight;
  private float MaxHeight;

  void OnEnable()
  {
    WaterMesh = GetComponent<MeshFilter>().sharedMesh;

    Vertices = WaterMesh.vertices;
    // Mesh.vertices returns a fresh copy on each read, so Vertices can be edited while
    // StartVertices keeps the original.
    StartVertices = WaterMesh.vertices;
  }

  void OnDisable()
  {
    WaterMesh.vertices = StartVertices;
    WaterMesh.RecalculateNormals();
    WaterMesh.RecalculateBounds();
  }
  void Start()
  {
    StartPositions = Vertices;

    // Start needs at least one vertex to seed the band.
    MinHeight = MaxHeight = Vertices[0].y;
    Sign = new int[StartPositions.Length];

    for (int i = 0; i < Sign.Length; i++)
    {
      Sign[i] = 1;
      if (Vertices[i].y >= MaxHeight) {
        MaxHeight = Vertices[i].y;
      }
      if (Vertices[i].y <= MinHeight) {
        MinHeight = Vertices[i].y;
      }
    }
  }

  void Update()
  {
    for (int i = 0; i < Vertices.Length; i++)
    {
      if (Vertices[i].y > MaxHeight || Vertices[i].y < MinHeight) {
        Sign[i] *= -1;
      }

      float yOffset = Mathf.PerlinNoise(0, 0) * Sign[i] * 0.7f * Time.deltaTime;
      Vertices[i].y += yOffset;

      if (i == Vertices.Length - 1) {
        WaterMesh.vertices = Vertices;
        WaterMesh.RecalculateNormals();
        WaterMesh.RecalculateBounds();
      }
    }
  }
}
