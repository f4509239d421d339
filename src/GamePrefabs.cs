/*
 * Holds shared explosion and fire prefabs, reached through the static instance set in Awake.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    public static GamePrefabs instance;
    private void Awake()
    {
        instance = this;
    }

    public GameObject littleExplode;
    public GameObject bigExplode;
    public GameObject firePrefab;
}
