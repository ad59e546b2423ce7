/*
 * Moves 0.2 units along local x each frame; a is destroyed after seven seconds.
 */
using UnityEngine;

public class JianMove : MonoBehaviour
{
  public GameObject a;
  private void Start()
  {
    Destroy(a, 7);
  }
  private void Update()
  {
    transform.Translate(0.2f, 0, 0);
  }
}
