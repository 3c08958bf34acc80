/*
 * Drops 25 gold instances, one about every 0.1 seconds, at a point near the position object, each
 * given a random downward velocity. Update waits for the scheduled time, then spawns one item and
 * schedules the next, until the count reaches the target.
 */
using UnityEngine;

public class CartFiller : MonoBehaviour
{
    public GameObject gold;
    public GameObject position;

    private float spawnNextGoldAtTime;

    private int numberOfGoldToSpawn;
    private int spawnedGoldCount;

    private void Start()
    {
        numberOfGoldToSpawn = 25;
        CalculateNextGoldSpawn();
    }

    private void CalculateNextGoldSpawn()
    {
        spawnNextGoldAtTime = Time.time + 0.1f;
    }

    private void SpawnGold()
    {
        // The sine spreads items side to side within ±0.3. For example, count 0 gives 0, and count
        // 2 gives sin(1.6) × 0.3 ≈ 0.30.
        float increment = Mathf.Sin(spawnedGoldCount * 0.8f) * 0.3f;

        Vector3 position = this.position.transform.position + new Vector3(increment, 0, 0);
        GameObject goldInstance = Instantiate(gold, position, Quaternion.identity) as GameObject;
        float x = Random.value * 0.5f;
        // Vertical speed ranges from 0 to -2, so items start falling or at rest, and horizontal
        // speed ranges from 0 to 0.5.
        float y = -Mathf.Abs(Random.value * 2.0f);
        Vector3 v = new Vector3(x, y, 0);
        goldInstance.rigidbody.velocity = v;

        spawnedGoldCount++;
    }

    private void Update()
    {
        if (Time.time > spawnNextGoldAtTime)
        {
            // Once the target is reached, no new time is scheduled, so SpawnDone runs on every
            // later frame.
            if (spawnedGoldCount == numberOfGoldToSpawn)
            {
                SpawnDone();
            }
            else
            {
                SpawnGold();
                CalculateNextGoldSpawn();
            }
        }
    }

    private void SpawnDone()
    {
    }
}
