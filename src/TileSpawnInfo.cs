using UnityEngine;

/// <summary>
/// A ground tile and how often it is drawn. A special block is ready to join the pool once its
/// spawnDelay has passed, joins it once, and waits again after it has been drawn.
/// </summary>
[System.Serializable]
public class TileSpawnInfo
{
    public GameObject spawnedGround;
    public int spawnAmount = 1;
    public float yDifference;
    public float spawnDelay;
    public bool canSpawn;
    public bool alreadySpawned;
    float waited;

    public void Tick(float deltaTime)
    {
        waited += deltaTime;
        canSpawn = waited >= spawnDelay;
    }

    public void Consume()
    {
        alreadySpawned = true;
    }

    public void Reset()
    {
        waited = 0.0f;
        canSpawn = false;
        alreadySpawned = false;
    }
}
