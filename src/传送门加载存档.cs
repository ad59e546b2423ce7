/*
 * A slowly rotating portal that, one second after the player enters, loads the next stage of the
 * season named by GuanQia from its saved value. In Start, at saved Spring 10 or Winter 15, the
 * first visit plays the small animation, sets a flag and spawns BaoXiang at i's position, and
 * later visits remove the portal object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class 传送门加载存档 : MonoBehaviour {
    public string GuanQia;
    public bool use;
    public GameObject BaoXiang;
    public GameObject i;
    public Animation small;
    private void Start()
    {
        // Destroy(this) removes only this component, so a portal with use off stays in the scene
        // but never rotates, reacts or loads.
        if (!use)
        {
            Destroy(this);
            return;
        }
        if (GuanQia == "spring" && PlayerPrefs.GetInt("Spring") == 10)
        {
            // The IsSpringSmall flag reads 0 until set here, so BaoXiang spawns only once.
            if (PlayerPrefs.GetInt("IsSpringSmall") == 0)
            {
                small.Play();
                PlayerPrefs.SetInt("IsSpringSmall", 1);
                Instantiate(BaoXiang, i.transform.position, Quaternion.identity);
            }
            else
            {
                Destroy(gameObject);
            }

        }
        if (GuanQia == "winter" && PlayerPrefs.GetInt("Winter") == 15)
        {
            if (PlayerPrefs.GetInt("IsWinterSmall") == 0)
            {
                small.Play();
                PlayerPrefs.SetInt("IsWinterSmall", 1);
                Instantiate(BaoXiang, i.transform.position, Quaternion.identity);
            }
            else
            {
                Destroy(gameObject);
            }
        }

    }
    private void Update()
    {
        transform.Rotate(0, 0, 0.1f);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            
            Invoke("LoadSavedStage", 1f);
        }

    }
    /// <summary>
    /// A GuanQia other than spring or winter loads nothing.
    /// </summary>
    private void LoadSavedStage()
    {
        if (GuanQia == "spring")
        {
            if (PlayerPrefs.GetInt("Spring") != 0)
            {
                // Example: saved Spring 3 loads spring_4.
                SceneManager.LoadScene("spring_" + (PlayerPrefs.GetInt("Spring") + 1).ToString());
            }
            else
            {
                // No save yet: no stage is cleared, so 0 is saved before loading stage 1.
                PlayerPrefs.SetInt("Spring", 0);
                SceneManager.LoadScene("spring_1");
            }
        }
        if (GuanQia == "winter")
        {
            if (PlayerPrefs.GetInt("Winter") != 0)
            {
                // Winter, like spring, loads the stage after the saved value, so winter_N+1.
                SceneManager.LoadScene("winter_" + (PlayerPrefs.GetInt("Winter") + 1).ToString());
            }
            else
            {
                PlayerPrefs.SetInt("Winter", 0);
                SceneManager.LoadScene("winter_1");
            }
        }
    }
}
