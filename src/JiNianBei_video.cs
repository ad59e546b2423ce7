/*
 * Start finds "v" and hides it. The first "Player"-tagged entry into this trigger shows it at
 * (960, 540), plays the video 0.2 seconds later, and loads "Choose_Scene" 4.2 seconds after that.
 * _flag blocks any repeat trigger.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class JiNianBei_video : MonoBehaviour
{
  private GameObject videoObject;
  private VideoPlayer videoPlayer;
  private bool _flag;
  void Start()
  {
    videoObject = GameObject.Find("v");
    videoPlayer = videoObject.GetComponent<VideoPlayer>();
    videoObject.SetActive(false);
  }
  private void OnTriggerEnter2D(Collider2D other)
  {
    if (other.tag.Equals("Player") && _flag == false)
    {
      _flag = true;
      videoObject.SetActive(true);
      videoObject.transform.position = new Vector3(960, 540, 0);
      Invoke("PlayVideo", 0.2f);
    }
  }
  void PlayVideo()
  {
    videoPlayer.Play();
    Invoke("BackToChooseScene", 4.2f);
  }
  void BackToChooseScene()
  {
    SceneManager.LoadScene("Choose_Scene");
  }
}
