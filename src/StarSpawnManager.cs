/*
 * Hides every star in Start. After Delay it reveals the first StarsToSpawn stars one at a time,
 * Delay seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarSpawnManager : MonoBehaviour
{
    public GameObject[] Stars;
    public int StarsToSpawn;
    public float Delay = 0.5f;

    void Start()
    {
        foreach (GameObject star in Stars)
        {
            star.SetActive(false);
        }

 
        StartCoroutine(Spawn());
    }
    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(Delay);
        for (int i = 0; i < StarsToSpawn; i++)
        {
            // When StarsToSpawn exceeds the array length, no star is shown and an error is logged
            // on every pass without waiting.
            if (StarsToSpawn <= Stars.Length && StarsToSpawn >= 0)
            {
                Stars[i].SetActive(true);
                yield return new WaitForSeconds(Delay);
            }
            else
            {
                Debug.LogError("Array Size Mismatch with StarsToSpawn");
            }
        }
    }
}
