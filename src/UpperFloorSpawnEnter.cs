/*
 * Starts every linked UpperFloorSpawn when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class UpperFloorSpawnEnter : MonoBehaviour {

    public UpperFloorSpawn[] sendSpawns;


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            for (int i = 0; i < sendSpawns.Length; i++)
            {
                sendSpawns[i].SetIsPlay(true);
            }
        }
    }
}
