/*
 * Stores a Scale vector on the object; this class itself never applies it.
 */
using UnityEngine;

public class PrefabScaler : MonoBehaviour
{
    public Vector3 Scale;
}
