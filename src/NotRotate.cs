/*
 * Pins the object's world rotation to its Awake value every LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotRotate : MonoBehaviour {

	private Quaternion rotation;

    void Awake () {
		rotation = transform.rotation;
	}
    private void LateUpdate()
    {
        transform.rotation = rotation;
    }
}
