/*
 * Spawns up to num copies of the stone prefab, one every 1.5–2.5 s, at a random child of this
 * object. Each copy gets a random uniform scale and is destroyed after 6 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spaces_StoneSpawner : MonoBehaviour {
    public GameObject stone;
    public List<Transform> trans=new List<Transform>();
    public int now_num=0;
    public int num = 1000;
    void Awake()
    {
        // Filled in Awake so the list is complete before Start begins spawning; at least one child
        // is needed for the random index.
        for (int i = 0; i < transform.childCount; i++)
        {
            trans.Add(transform.GetChild(i));
        }
    }
    // Use this for initialization
    void Start () {
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        while(now_num<num)
        {
            yield return new WaitForSeconds(Random.Range(1.5f, 2.5f));
            GameObject go =Instantiate(stone, trans[Random.Range(0, trans.Count)].position, Quaternion.identity);
            float scale = Random.Range(0.4f, 1.2f);
            go.transform.localScale = new Vector3(scale, scale, scale);
            Destroy(go, 6);
            now_num++;
        }
        
    }
	
}
