/*
 * Generates the level ahead of a tracked transform: whenever the tracker passes lastSpawnX, it
 * places a ground tile there and a curve of coins across the gap before it. Tiles are drawn
 * without replacement from spawningPool, a bag holding spawnAmount copies of each entry in blocks
 * that is refilled only when empty. Special blocks are ticked every frame and, once ready, add
 * their copies to the current bag. Each tile's yDifference adds to yModifier, so the ground level
 * drifts up or down over the run.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentBuilder : MonoBehaviour {

    [Header("Environment")]
    [Tooltip("Spawned environment blocks")]
    public List<TileSpawnInfo> blocks;
    public List<TileSpawnInfo> specialBlocks;
    public List<TileSpawnInfo> spawningPool;
    [Tooltip("Size of last spawned block")]
    public float blockSize;
    [Header("Components")]
    public Transform trackerPosition;
    public Transform environmentTransform;
    public GameObject coin;
    [Header("Stats")]
    public float lastSpawnX;
    public float lastSpawnY;
    public float minGround;
    public float maxGround;
    public bool randomHeights;
    public float minGap;
    public float maxGap;
    public bool randomGaps;
    public float lastSpawnGap;
    public float yModifier;

    /// <summary>
    /// At most one tile spawns per frame. SpawnCoinCurve runs before lastSpawnGap, lastSpawnX and
    /// lastSpawnY change because it reads their previous values. SpawnTile runs before the x
    /// advance because it sets blockSize to the new tile's length. Example: a tile at x 20 with
    /// length 10 and a new gap of 3 moves lastSpawnX to 33.
    /// </summary>
    void Update() {
        if (trackerPosition.position.x > lastSpawnX) {
            float newGap = 0f;
            float newYPos = minGround;
            if (randomHeights)
                newYPos = Random.Range(minGround, maxGround);
            if (randomGaps)
                newGap = Random.Range(minGap, maxGap);
            SpawnCoinCurve(new Vector2(lastSpawnX, newYPos + yModifier));
            SpawnTile(new Vector2(lastSpawnX, newYPos + yModifier));
            lastSpawnGap = newGap;
            lastSpawnX = lastSpawnX + blockSize + newGap;
            // The ground height where the tile just placed ends, its yDifference included.
            lastSpawnY = newYPos + yModifier;
        }

        foreach (TileSpawnInfo block in specialBlocks) {
            block.Tick(Time.deltaTime);
            if (block.canSpawn && !block.alreadySpawned) {
                for (int i = 0; i < block.spawnAmount; i++) {
                    spawningPool.Add(block);
                }
                block.Consume();
            }
        }
    }

    public void SpawnTile(Vector2 position) {
        if (spawningPool.Count == 0) {
            BuildPool();
        }
        // The drawn copy is removed, so every copy in the bag is used once before BuildPool
        // refills it.
        int randomRoll = Random.Range(0, spawningPool.Count);
        TileSpawnInfo tile = spawningPool[randomRoll];
        tile.Reset();
        spawningPool.RemoveAt(randomRoll);
        GameObject spawnedGround = Instantiate(tile.spawnedGround, position, Quaternion.identity, environmentTransform);
        blockSize = spawnedGround.GetComponent<WorldTile>().length;
        yModifier += tile.yDifference;
    }

    void BuildPool() {
        foreach (TileSpawnInfo block in blocks) {
            for (int i = 0; i < block.spawnAmount; i++) {
                spawningPool.Add(block);
            }
        }
    }

    /// <summary>
    /// The curve spans the previous gap, starting at the end of the previous tile (lastSpawnX minus
    /// lastSpawnGap, at lastSpawnY) and rising or falling to the new tile's height, with one coin
    /// per whole unit of width. A gap of 3 from x 30 to 33 gives n = 3 coins at x 30, 31 and 32,
    /// with progress 0, 1/3 and 2/3. A gap under 1 places none.
    /// </summary>
    public void SpawnCoinCurve(Vector2 position) {
        float startX = lastSpawnX - lastSpawnGap;
        float startY = lastSpawnY;
        float endX = lastSpawnX;
        float endY = position.y;
        float distanceBetween = endX - startX;
        float heightDifference = endY - startY;

        for (int i = 0, n = (int)distanceBetween; i < n; i++) {
            float progress = (float)i / n;
            // The arc term is -1.5 at the ends and 0.5 at the middle (progress 0.5 gives 0.5 - 0 *
            // 4 = 0.5; progress 0 gives 0.5 - 2 = -1.5).
            Instantiate(coin, new Vector3(startX + i, startY + progress * heightDifference + (0.5f - Mathf.Abs(0.5f - progress) * 4) + 3), Quaternion.identity, environmentTransform);
        }
    }

}
