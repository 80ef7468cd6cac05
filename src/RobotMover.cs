/*
 * Makes an object wander by moving it steadily forward in its own space. Every quarter second it
 * turns by a random yaw angle.
 */
using UnityEngine;

public class RobotMover : MonoBehaviour
{
    public int rotation_range = 30;
    public float speed = 0.8f;

    private Rigidbody _rb;
    private Transform _trm;

    void Start()
    {
        _rb = gameObject.GetComponent<Rigidbody>();
        _trm = transform;

        Invoke("DoMove", 0.25f);
    }

    void Update()
    {
        _trm.Translate(speed * Vector3.forward * Time.deltaTime, Space.Self);
    }

    private void DoMove()
    {
        // This maps Random.value onto ±rotation_range degrees: a value of 0.75 with a range of 30
        // gives 0.75·60−30 = 15.
        float rotation_value = Random.value * rotation_range * 2 - rotation_range;

        _trm.Rotate(rotation_value * Vector3.up);

        // Rescheduling itself keeps the random turns going for the object's lifetime.
        Invoke("DoMove", 0.25f);
    }
}
