using UnityEngine;

public class Yanjiang : MonoBehaviour
{
    public float speed = 0.006f;
    // Update is called once per frame
    void Update()
    {
        // Moves a fixed amount per frame, so the rise is frame-rate dependent.
        transform.Translate(0, speed, 0);
    }
}
