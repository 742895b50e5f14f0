/*
 * Moves this object around pivotObject along direction1's right axis at the starting distance.
 * Each frame it turns direction1 by speed degrees per second and spins itself by zrotate.
 */
using UnityEngine;

public class Orbit3D : MonoBehaviour
{
    public Transform pivotObject;
    public float distance = 0;
    public Transform direction1;
    public float speed = 1.0f;
    public float zrotate = 0.05f;

    void Awake()
    {
        distance = Vector3.Distance(transform.position, pivotObject.position);
    }

    void Update()
    {
        direction1.Rotate(Vector3.forward, speed * Time.deltaTime, Space.Self);
        transform.position = pivotObject.position;
        transform.position += direction1.right * distance;
        transform.Rotate(new Vector3(0, 0, zrotate));
    }

}
