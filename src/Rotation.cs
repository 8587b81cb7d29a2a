/*
 * Spins its transform about the local x axis at rotateSpeed degrees per second (wheels, gears).
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float rotateSpeed;

    void Update()
    {
        transform.Rotate(Vector3.right, rotateSpeed * Time.deltaTime, Space.Self);
    }
}
