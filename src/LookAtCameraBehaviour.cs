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
        // Camera.main is null when no enabled camera is tagged MainCamera.
        if (Camera.main == null)
            return;
        // Keeps its own height, so the object only turns around its vertical axis.
        transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
    }
}
