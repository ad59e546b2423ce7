/*
 * Every Mintime to Maxtime seconds, moves to a random x from Left to Right-1 (integer range, upper
 * bound excluded) at its own height and spawns one XueQiu there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Spown : MonoBehaviour {

    public float Mintime = 0.2f, Maxtime = 2; //Mintime是最小时间,Maxtime是最大时间
    public int Left, Right;
    public GameObject XueQiu;
	void Start () 
    {
        StartCoroutine(co());
	}
    private IEnumerator co()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(Mintime, Maxtime));
            transform.position = new Vector2(Random.Range(Left, Right), transform.position.y);
            Instantiate(XueQiu, transform.position, Quaternion.identity);
        }
    }

}
