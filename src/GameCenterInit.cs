/*
 * Defines a component whose Awake is empty, so adding it does nothing.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour
{
    void Awake()
    {
    }
}
