/*
 * Asks Unity to target 60 frames per second when this component starts.
 */
using UnityEngine;

public class FpsSetter : MonoBehaviour
{
  void Start()
  {
    Application.targetFrameRate = 60;
  }
}
