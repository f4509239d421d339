using UnityEngine;

public class LevelBlock : MonoBehaviour
{
    private void OnTriggerExit(Collider other)
    {
        // Exit checks the rigidbody's tag while enter checks the collider's own; a collider
        // without a rigidbody is not the player.
        if (other.attachedRigidbody != null && other.attachedRigidbody.CompareTag("Player"))
        {
            // Leaving the trigger volume means the player flew out of the level bounds.
            Player.instance.ReturnPlayerToLevel();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Player.instance.PlayerHasReturnedToLevel();
        }
    }
}
