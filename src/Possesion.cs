using UnityEngine;

// a subclass from item. Just holds the instaces of item a special type like a inventory
[System.Serializable]
public class Possesion : Item
{
    /// <summary>
    /// Item is not a MonoBehaviour, so Unity never calls these methods.
    /// </summary>
    void Start()
    {

    }

    void Update()
    {

    }
}
