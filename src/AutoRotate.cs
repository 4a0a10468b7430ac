using UnityEngine;

/// <summary>
/// Turns a ship model about its up axis, as in the showroom, until ShipSpawner disables it.
/// </summary>
public class AutoRotate : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.Rotate(0, speed * Time.deltaTime, 0);
    }
}
