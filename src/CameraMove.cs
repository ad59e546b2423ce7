/*
 * Keeps the camera trailing _target with a horizontal lead toward the direction of travel. Each
 * physics step compares the target's rounded x with the previous step's value to set the facing,
 * then eases the camera toward the lead point with Lerp. FindPlayer snaps the camera there at once
 * and resets the x history.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public float damping = 1.5f;
    public Transform _target;


    public Vector2 offset = new Vector2(2f, 1f);
    private bool faceLeft; //face way player faces facingRight
    private int lastX;
    private float extraY;
    private Camera cam;
    void Start()
    {
        // Forces x to be positive so that the facing alone decides which side the lead is on.
        offset = new Vector2(Mathf.Abs(offset.x), offset.y);
        FindPlayer();
        cam = gameObject.GetComponent<Camera>();
    }
    public void FindPlayer()
    {
        lastX = Mathf.RoundToInt(_target.position.x);
        transform.position = new Vector3(_target.position.x + offset.x, _target.position.y + offset.y, transform.position.z);
    }

    void FixedUpdate()
    {
        if (_target)
        {
            int currentX = Mathf.RoundToInt(_target.position.x);
            // An unchanged rounded x keeps the previous facing, so movement of less than a unit
            // doesn't flip the lead.
            if (currentX > lastX) faceLeft = false; else if (currentX < lastX) faceLeft = true;
            lastX = Mathf.RoundToInt(_target.position.x);

            Vector3 target;
            if (faceLeft)
            {
                target = new Vector3(_target.position.x - offset.x, _target.position.y + offset.y + extraY, transform.position.z);
            }
            else
            {
                target = new Vector3(_target.position.x + offset.x, _target.position.y + offset.y + extraY, transform.position.z);
            }
            Vector3 currentPosition = Vector3.Lerp(transform.position, target, damping * Time.deltaTime);
            transform.position = currentPosition;
        }

    }
}
