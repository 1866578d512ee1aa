using UnityEngine;

/// <summary>
/// The level camera: each frame moves smoothly to a point distance behind and height above the car
/// (the object tagged "car"), turned leftright degrees about it, and looks at the car. camswitchbutton
/// sets the three values.
/// </summary>
public class CarSmoothFollow : MonoBehaviour
{
    public float distance = 7f;
    public float height = 16.4f;
    public float leftright = 0f;
    public float damping = 3f;

    void LateUpdate()
    {
        GameObject car = GameObject.FindWithTag("car");
        if (car == null)
            return;
        Transform target = car.transform;
        Vector3 wanted = target.position + Quaternion.Euler(0, target.eulerAngles.y + leftright, 0) * new Vector3(0, height, -distance);
        transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime * damping);
        transform.LookAt(target);
    }
}
