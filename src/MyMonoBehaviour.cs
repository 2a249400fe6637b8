using UnityEngine;

/// <summary>
/// Base of the game's behaviours: keeps its transform and game object at hand.
/// </summary>
public class MyMonoBehaviour : MonoBehaviour
{
    private Transform cachedTransform;
    private GameObject cachedGameObject;

    public Transform CachedTransform()
    {
        if (cachedTransform == null)
        {
            cachedTransform = transform;
        }
        return cachedTransform;
    }

    public GameObject CachedGameObject()
    {
        if (cachedGameObject == null)
        {
            cachedGameObject = gameObject;
        }
        return cachedGameObject;
    }
}
