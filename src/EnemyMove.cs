/*
 * Each frame turns toward the object tagged "Player" and, while its renderer is visible to a
 * camera, moves straight at it at moveSpeed units per second.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour
{
    public Transform target;
    public float moveSpeed;
    public int rotationSpeed;

    private Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        GameObject go = GameObject.FindGameObjectWithTag("Player");
        target = go.transform;

        // Rotate to point at the target
        Vector3 dir = target.position - myTransform.position;
        dir.z = 0.0f;

        if (dir != Vector3.zero)
        {
            // FromToRotation aims the object's local right axis at the target; Slerp by
            // rotationSpeed times deltaTime turns only part of the way each frame.
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation,
                Quaternion.FromToRotation(Vector3.right, dir),
                rotationSpeed * Time.deltaTime);
        }

        if (GetComponent<Renderer>().isVisible)
        {

            myTransform.position += (target.position - myTransform.position).normalized
                * moveSpeed * Time.deltaTime;
        }
    }
}
