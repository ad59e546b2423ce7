/*
 * Moves this object up every frame, then loads the main menu after 128 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndMove : MonoBehaviour
{  
    void Start()
    {
        // Invoke finds Go by its name string.
        Invoke("Go", 128f); 
    }



    // Update is called once per frame
    void Update()
    {
        transform.Translate(0,0.63f,0);
    }

    void Go()
    {
        SceneManager.LoadScene("Main_Menu"); 

    }

}
