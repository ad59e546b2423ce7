/*
 * Restores this object's position from the x and y values saved in PlayerPrefs under its name.
 */
using UnityEngine;

public class BaoCunButton_Poision_large : MonoBehaviour
{

    void Start()
    {
        transform.position = new Vector2(PlayerPrefs.GetFloat(name + "Button_x"), PlayerPrefs.GetFloat(name + "Button_y"));
    }
}
