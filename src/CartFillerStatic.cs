/*
 * Highlights the children of itemRoot one at a time, in child order, one about every 0.07 seconds,
 * then raises OnCartIsFilled. FillPercentage turns a fraction of the child count into a number,
 * and FillCount takes the number as given. Both go through PrepareFill, which resets the progress,
 * and Update then does the stepping. A count of zero also spawns the zero-count effect, and the
 * filled callback still fires.
 */
using UnityEngine;

public class CartFillerStatic : MonoBehaviour
{
    public delegate void CartIsFilled();

    public GameObject itemRoot;
    public GameObject zeroCountPrefab;
    public Transform zeroCountRoot;

    private float spawnNextItemAtTime;
    private int itemCountToSpawn = 10;
    private int spawnedItemCount;
    private bool isSpawning;

    public CartIsFilled OnCartIsFilled;

    public void FillPercentage(float percentage)
    {
        // The cast truncates toward zero. For example, 20 children × 0.46 = 9.2 gives 9 items.
        int itemCount = (int)(itemRoot.transform.GetChildCount() * percentage);

        PrepareFill(itemCount);
    }

    public void FillCount(int count)
    {
        PrepareFill(count);
    }

    private void PrepareFill(int count)
    {
        itemCountToSpawn = count;

        CalculateNextItemSpawn();

        isSpawning = true;
        // Resetting the counter lets the same filler be run again for another fill.
        spawnedItemCount = 0;

        if (count == 0)
        {
            EffectSpawner.SpawnEffectOnParent(zeroCountRoot, zeroCountPrefab);
        }
    }

    private void CalculateNextItemSpawn()
    {
        spawnNextItemAtTime = Time.time + 0.07f;
    }

    private void SpawnItem()
    {
        // The child index is the number already highlighted, so the requested count must be no
        // more than itemRoot's child count.
        GameObject go = itemRoot.transform.GetChild(spawnedItemCount).gameObject;
        GoldHiglighter hilighter = go.GetComponent<GoldHiglighter>();
        hilighter.Highlight();

        spawnedItemCount++;
    }

    private void Update()
    {
        if (!isSpawning)
            return;

        if (Time.time > spawnNextItemAtTime)
        {
            // The test is for equality, so a count of 0 finishes on the first tick after the delay
            // without highlighting anything.
            if (spawnedItemCount == itemCountToSpawn)
            {
                SpawnDone();
            }
            else
            {
                SpawnItem();
                CalculateNextItemSpawn();
            }
        }
    }

    private void SpawnDone()
    {
        isSpawning = false;
        // The delegate is called directly, so a handler must be attached before the fill ends.
        // Both wrappers in this document subscribe before they start filling.
        OnCartIsFilled();
    }
}
