using UnityEngine;

/// <summary>
/// End camera. Once StartMovement runs, it eases toward lookTarget plus offset and faces it.
/// </summary>
public class DramaticCamera : MonoBehaviour
{
    public Transform lookTarget;
    public Vector3 offset;
    public float speed;

    bool moving;

    public void StartMovement()
    {
        moving = true;
    }

    void Update()
    {
        if (moving)
        {
            transform.position = Vector3.Lerp(transform.position, lookTarget.position + offset, speed * Time.deltaTime);
            transform.LookAt(lookTarget);
        }
    }
}
