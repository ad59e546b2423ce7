/*
 * Opens URL in the system browser when Goto is called, for example from a button.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToWeb : MonoBehaviour
{
  public string URL = "http://www.game-site.example";
  public void Goto()
  {
    Application.OpenURL(URL);
  }
}
