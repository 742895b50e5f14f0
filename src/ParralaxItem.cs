/*
 * Drifts and spins the object at a constant rate, with a drift vector picked once on Start and
 * scaled by scale.
 */
using UnityEngine;

class ParralaxItem : MonoBehaviour
{
    public Vector3 minDirection;
    public Vector3 maxDirection;
    public Vector3 rotationAxis;
    public float rotationSpeed;
    public float scale = 1f;
    Vector3 direction;

    // Use this for initialization
    void Start()
    {
        // Each axis is drawn independently, so minDirection and maxDirection bound a box of
        // possible velocities.
        direction = new Vector3(Random.Range(minDirection.x, maxDirection.x), Random.Range(minDirection.y, maxDirection.y), Random.Range(minDirection.z, maxDirection.z));
    }
    // Update is called once per frame
    void Update()
    {
        transform.position += direction * Time.deltaTime * scale;
        transform.Rotate(rotationAxis, rotationSpeed * Time.deltaTime);

    }
}
