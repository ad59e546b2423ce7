/*
 * Loads the "JiaoCheng" scene on the first frame the video player reports paused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class JuQing : MonoBehaviour
{
  public VideoPlayer v;
  private void Update()
  {
    if (v.isPaused)
    {
      SceneManager.LoadScene("JiaoCheng");
    }
  }
}
