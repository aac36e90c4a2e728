using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Camera.current can be null outside rendering.
        if (Camera.current == null)
            return;
        // Keeps its own height, so the object only turns around its vertical axis.
        transform.LookAt(new Vector3(Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
    }
}
