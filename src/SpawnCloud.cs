/*
 * Rises 0.05 units per frame and, every two seconds, shifts its x by a random jump and spawns one
 * of three cloud prefabs there. Each jump adds to the current x, so the spawn point wanders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnCloud : MonoBehaviour {

    public GameObject Cloud1;
    public GameObject Cloud2;
    public GameObject Cloud3;
    private int i;
    private int d;
    private bool c; // 是否偏移达到-7和7的范围
	void Start () {
        StartCoroutine(Spown());
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(0, 0.05f, 0);
	}
    IEnumerator Spown()
    {
        while (true)
        {
            // Rerolls until d lies 7 or more from zero; integer Random.Range(-12, 12) excludes 12,
            // leaving -12..-7 or 7..11.
            while (!c)
            {
                d = Random.Range(-12, 12);
                if (d <= -7 || d >= 7)
                {
                    c = true;
                }
            }
            transform.position = new Vector3(transform.position.x + d, transform.position.y, 0);
            // Integer range 1..3, one equally likely choice per prefab.
            i = Random.Range(1, 4);
            if (i == 1)
            {
                Instantiate(Cloud1, transform.position, Quaternion.identity);
            }else if(i == 2)
            {
                Instantiate(Cloud2, transform.position, Quaternion.identity);
            }else if(i == 3)
            {
                Instantiate(Cloud3, transform.position, Quaternion.identity);
            }
            c = false;
            yield return new WaitForSeconds(2f); // 这个值控制生成间隔时间
        }
    }
}
