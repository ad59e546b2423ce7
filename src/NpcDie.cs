using UnityEngine;

public class NpcDie : MonoBehaviour
{
    public GameObject _1;
    public GameObject _2;
    public GameObject _3;
    public GameObject men;
    // Start is called before the first frame update
    void Start()
    {
        men.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Destroyed objects compare equal to null, so men appears once all three are gone. After
        // that it stays active.
        if (_1 == null && _2 == null && _3 == null) {
            men.SetActive(true);
        }
    }
}
