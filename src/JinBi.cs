using UnityEngine;
using UnityEngine.UI;

public class JinBi : MonoBehaviour
{
  // Update is called once per frame
  void Update()
  {
    // Reads the pref every frame, so coin changes from any script show at once.
    this.GetComponent<Text>().text = PlayerPrefs.GetInt("JinBi").ToString();
  }
}
