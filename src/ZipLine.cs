/*
 * Carries a Player along a zip line once it enters this trigger. The endpoint is the first child
 * of this object's parent. Input and physics are switched off while a coroutine moves the player
 * to the endpoint over several frames. During the ride the player faces the endpoint and is rolled
 * by inclination_z, and afterwards its orientation, physics and input are restored.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ZipLine : MonoBehaviour
{
    public Vector3 angle = Vector3.forward;
    public float speed;
    public AnimationCurve curve;
    public AnimationCurve inclination_z;
    /// <summary>
    /// Found in Start, so the parent's first child must exist at startup.
    /// </summary>
    private GameObject concluding_point;
    private bool descending;

    void Start()
    {
        concluding_point = transform.parent.GetChild(0).gameObject;
        descending = false;
    }

    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Descending(other.gameObject);
        }
    }


    private void Descending(GameObject player)
    {
        descending = true;
        player.GetComponent<PlayerMotion>().block_move = true;
        // Making the body kinematic stops gravity and collisions from fighting the scripted
        // movement.
        player.GetComponent<Rigidbody>().isKinematic = true;
        StartCoroutine(MoveDescending(player));
    }

    private IEnumerator MoveDescending(GameObject player)
    {
        Vector3 starting = player.transform.position;
        Vector3 initial_rotation = player.transform.GetChild(0).localRotation.eulerAngles;
        // This is the squared distance, so for a 10-unit line, 100 divided by a speed of 50 gives
        // a 2-second ride.
        float diff = Vector3.SqrMagnitude(starting - concluding_point.transform.position);
        float descending_time = diff / speed;

        for (float i = 0; i < descending_time; i += Time.deltaTime)
        {
            // The curve maps normalised time to travel fraction, so ease-in and ease-out come from
            // its shape.
            player.transform.position = Vector3.Lerp(starting, concluding_point.transform.position, curve.Evaluate(i / descending_time));
            player.transform.LookAt(concluding_point.transform);
            // LookAt resets the rotation each frame, so the roll is reapplied from zero. Here
            // angle·90 is scaled by the curve value.
            player.transform.Rotate(angle * 90 * inclination_z.Evaluate(i / descending_time));
            Vector3 tilted_rotation = initial_rotation + angle * -90 * inclination_z.Evaluate(i / descending_time);
            // The first child is tilted opposite to the body's roll, relative to its starting
            // rotation.
            player.transform.GetChild(0).localRotation = Quaternion.Euler(tilted_rotation);
            yield return null;
        }
        player.transform.GetChild(0).localRotation = Quaternion.Euler(initial_rotation);
        player.transform.Rotate(0, 0, -90 * inclination_z.Evaluate(1.0f));
        // This keeps only the z roll and zeroes pitch and yaw, so the player always leaves the
        // line facing world forward.
        player.transform.rotation = Quaternion.Euler(0, 0, player.transform.rotation.eulerAngles.z);
        player.GetComponent<Rigidbody>().isKinematic = false;
        player.GetComponent<PlayerMotion>().block_move = false;
        descending = false;
        yield return null;
    }
}
