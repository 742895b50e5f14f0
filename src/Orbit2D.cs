/*
 * Keeps this object on a circle around pivotObject. Each frame it turns the direction1 transform
 * and places this object along that transform's right axis, at the distance measured once on
 * Awake.
 */
using UnityEngine;

public class Orbit2D : MonoBehaviour
{
    public Transform pivotObject;
    public Transform shadow;
    public float distance = 0;
    public Transform direction1;
    public float speed = 1.0f;


    void Awake()
    {
        distance = Vector3.Distance(transform.position, pivotObject.position);
    }

    void Update()
    {
        direction1.Rotate(Vector3.forward, speed * Time.deltaTime, Space.Self);
        transform.position = pivotObject.position;
        transform.position += direction1.right * distance;
        // Clamps depth to between -7 and 1.54 after repositioning, so the orbit cannot carry the
        // object outside that z band.
        if (transform.position.z > 1.54f) { transform.position = new Vector3(transform.position.x, transform.position.y, 1.54f); }
        if (transform.position.z < -7f) { transform.position = new Vector3(transform.position.x, transform.position.y, -7f); }
        transform.Rotate(new Vector3(0, 0, 0.05f));
        shadow.localRotation = new Quaternion(0, 0, direction1.transform.rotation.z, 1);
    }

}
