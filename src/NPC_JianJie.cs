/*
 * Toggles two panels: the small one shows first, clicking it swaps to the big one, and clicking
 * the big one hides it without showing the small one again.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPC_JianJie : MonoBehaviour
{
    public Button small;
    public GameObject _s;
    public Button big;
    public GameObject _b;
    void Start()
    {
        _s.SetActive(true);
        _b.SetActive(false);
        small.onClick.AddListener(delegate () {
            _s.SetActive(false);
            _b.SetActive(true);
        });
        big.onClick.AddListener(delegate () {
            _b.SetActive(false);
        });
    }
}
