/*
 * Accessor for an object that only some scenes hold (a DLC story, the workshop): the scene's T, or
 * null when this scene has none.
 */
using UnityEngine;

public static class SceneOnlySingleton<T> where T : Object
{
    public static T Instance
    {
        get { return Object.FindObjectOfType<T>(); }
    }
}
