using UnityEngine;

/// <summary>
/// Holds no fields or behaviour; adding it to an object only works as a marker.
/// </summary>
public class Marker : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
