/*
 * Shifts this object sideways from its starting local position, driven by the player's movement
 * direction and facing; y is left unchanged.
 */
using UnityEngine;

public class Mantle : MonoBehaviour
{
    public Player _player;
    public float _offset;

    private bool mirror;
    private Rigidbody2D rig;
    private Vector2 _original;

    // Start is called before the first frame update
    void Start()
    {
        _original = transform.localPosition;
        rig = _player.gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 vec = rig.velocity;
        // After normalizing, vec.x lies between -1 and 1 and is 0 at rest, so the shift never
        // exceeds _offset.
        vec.Normalize();
        mirror = _player.mirror;
        if (mirror)
        {
            // Mirrored and moving left gives vec.x -1 and x = original - _offset; unmirrored and
            // moving right gives the same result, so both branches shift the same way when moving
            // forward.
            transform.localPosition = new Vector2(_original.x + _offset * vec.x, transform.localPosition.y);
        }
        if (!mirror)
        {
            transform.localPosition = new Vector2(_original.x - _offset * vec.x, transform.localPosition.y);
        }
    }
}
