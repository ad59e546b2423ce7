/*
 * Once any collider enters this trigger, Update centers the logo and raises its alpha by half of
 * each frame's delta time, so the fade takes about two seconds. After that it centers and plays
 * the video and schedules a return to "Choose_Scene" five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class EndImage : MonoBehaviour
{
  public Image Logo;
  float alpha = 0;
  public VideoPlayer v;
  private bool _flag;
  private void Update()
  {
    if (_flag)
    {
      Logo.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
      if (alpha <= 1)
      {
        alpha += Time.deltaTime / 2f;
        Logo.GetComponent<Image>().color = new Color(255, 255, 255, alpha);
      }
      else
      {
        v.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        v.Play();

        Invoke("BackToChooseScene", 5f);
      }

    }

  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
    _flag = true;



  }
  void BackToChooseScene()
  {
    SceneManager.LoadScene("Choose_Scene");
  }
}
