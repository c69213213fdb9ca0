/*
 * Each frame, tilts its own object by mouse drag when controllerType is 0, and by device
 * acceleration otherwise, scaled by sensitivity times frame time.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    private PlayerSettings playerSettings;

    void Start()
    {
        playerSettings = GameObject.Find("GameManager").GetComponent<PlayerSettings>();
    }

    void Update()
    {
        Vector3 input = playerSettings.controllerType == 0 ? new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0) : Input.acceleration;

        float speed = playerSettings.sensitivity * Time.deltaTime;
        // Vertical input turns the object about x, and horizontal input about negative z, so an
        // input x of 1 at speed 1 changes z by -1.
        transform.Rotate(input.y * speed, 0, -input.x * speed);
    }
}
