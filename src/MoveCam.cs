/*
 * Each LateUpdate moves the camera 5% of the way toward HedefPoint's z while keeping its own x and
 * y, then aims it at the target at height 2.
 */
using UnityEngine;

public class MoveCam : MonoBehaviour
{
    public Transform Target;
    public Transform HedefPoint;
    public float TakipHiz;
    public float zhj;
    void Start()
    {
        TakipHiz = 0.05f;
    }
    void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y, HedefPoint.transform.position.z), TakipHiz);
        transform.LookAt(new Vector3(Target.transform.position.x, 2, Target.transform.position.z));
    }
}
