/*
 * Loads the Shop scene half a second after an object tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Shop : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Invoke("Go",0.5f);
        }
    }
    private void Go()
    {
        SceneManager.LoadScene("Shop");
    }
}
