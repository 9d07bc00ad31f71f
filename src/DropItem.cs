/*
 * Randomly spawns one of the items at this object's position.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {

    public GameObject[] items;
    public int chanseOfDrop = 2;

    public void Drop()
    {
        int itemIndex = Random.Range(0, items.Length);
        // A drop needs a roll of exactly 1, and the integer upper bound is exclusive, so the
        // default of 2 drops half the time.
        int chanse = Random.Range(0, chanseOfDrop);
        if (chanse == 1)
            Instantiate(items[itemIndex], transform.position, Quaternion.identity);
    }
}
