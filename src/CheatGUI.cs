/*
 * Destroys its own game object as soon as it wakes, so it is gone by the end of that frame.
 */
using UnityEngine;


public class CheatGUI : MonoBehaviour
{
   private void Awake()
    {
        Destroy(gameObject);
    }
}
