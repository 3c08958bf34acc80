/*
 * Shows a greyed-out copy of an item as a child from Start onward, and on Highlight swaps it for a
 * highlighted copy. CartFillerStatic calls Highlight on each child in turn.
 */
using UnityEngine;

public class GoldHiglighter : MonoBehaviour
{
    public GameObject greyedOutToSpawn;
    public GameObject hilightedToSpawn;

    private GameObject spawnedGreyedOut;

    private void Start()
    {
        spawnedGreyedOut = SpawnLocally(greyedOutToSpawn);
    }

    public void Highlight()
    {
        Destroy(spawnedGreyedOut);
        // Clearing the field makes a second Highlight call destroy nothing, although it still
        // spawns another highlighted copy.
        spawnedGreyedOut = null;
        SpawnLocally(hilightedToSpawn);
    }

    private GameObject SpawnLocally(GameObject objectToSpawn)
    {
        GameObject go = Instantiate(objectToSpawn,
                                    gameObject.transform.position,
                                    gameObject.transform.rotation) as GameObject;
        // Parenting the copy and then zeroing its local position keeps it at this object's origin
        // and makes it move with it.
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        return go;
    }
}
