/*
 * Destroys its GameObject time seconds after it starts.
 */
using UnityEngine;

public class DestoryByTime : MonoBehaviour
{
    public float time;
    void Start()
    {
        Destroy(gameObject, time);
    }
}
