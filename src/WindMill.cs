/*
 * Spins about z at _Speed degrees per second plus a per-frame extra that eases toward a random
 * target in 0..2.7, rerolled once both round to the same integer.
 */
using UnityEngine;

public class WindMill : MonoBehaviour
{
    public float _Speed;
    private float extraSpeed, targetExtraSpeed;
    // Update is called once per frame
    void Update()
    {
        if (Mathf.Round(extraSpeed) == Mathf.Round(targetExtraSpeed) || extraSpeed == 0)
        {
            targetExtraSpeed = Random.Range(0f, 2.7f);
        }
        extraSpeed = Mathf.Lerp(extraSpeed, targetExtraSpeed, Time.deltaTime * 0.3f);
        transform.Rotate(0, 0, _Speed * Time.deltaTime + extraSpeed);

    }
}
