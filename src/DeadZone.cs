/*
 * Moves any Player-tagged object that collides with this one back to a respawn point, shifted by
 * offset. An assigned restarting_point_obj wins over restarting_point_vec.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour
{
    public Vector3 restarting_point_vec = Vector3.zero;
    public Vector3 offset = Vector3.zero;
    public GameObject restarting_point_obj;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // The object's live position is read at each collision, so moving it moves the respawn
            // point.
            if (restarting_point_obj == null)
            {
                collision.gameObject.transform.position = restarting_point_vec + offset;
            }
            else
            {
                collision.gameObject.transform.position = restarting_point_obj.transform.position + offset;
            }
        }
    }
}
