/*
 * Drives a passenger's physics wander. Move picks a random flat destination and a time budget, and
 * Update pushes the Rigidbody toward it until the passenger arrives or time runs out. Every frame
 * it also tilts the body toward its velocity and, while the passenger is angry or being apologized
 * to, jitters its position.
 */
using UnityEngine;

public class PassengerMovement : MonoBehaviour
{
    [HideInInspector]
    public Vector3 destination;
    public float speed;
    public float acceleration;
    public bool moving = false;
    [HideInInspector]
    public float movingTime;
    Rigidbody rb;
    public float movingTimeRange1;
    public float movingTimeRange2;
    public PassengerController passengerController;
    public GameObject angryGO;
    public float angryVibrationScale;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (moving)
        {
            movingTime -= Time.deltaTime;
            if (movingTime > 0)
            {
               
                if (Vector3.Distance(destination, transform.position) > 0.001f)
                {
                    Debug.DrawRay(transform.position, destination - transform.position);
                    // The force is scaled by deltaTime and then speed is capped. Stopping below
                    // only clears moving and leaves the current velocity to the physics.
                    rb.AddForce((destination - transform.position).normalized * acceleration * Time.deltaTime, ForceMode.Acceleration);
                    if (rb.velocity.magnitude > speed)
                    {
                        rb.velocity = rb.velocity.normalized * speed;
                    }

                }
                else
                {
                    moving = false;
                    movingTime = 0;
                }
            }
            else
            {
                moving = false;
            }
        }
        // The blend factor is (0.1 + sin(3t)/16) times the speed ratio. At full speed it swings
        // between 0.0375 and 0.1625; at rest it is 0, so the passenger stands upright.
        transform.up = Vector3.Lerp(transform.up,Vector3.Lerp(Vector3.up, rb.velocity, (0.1f + Mathf.Sin(Time.time*3)/16) * (rb.velocity.magnitude / speed)), Time.deltaTime * 8f);
        // The jitter writes the position directly, bypassing the Rigidbody.
        if (passengerController.state == 1 || passengerController.beingAppologized) transform.position += new Vector3(Random.Range(-1f,1f), 0, Random.Range(-1f, 1f)) * angryVibrationScale;
    }
    [ContextMenu("Move")]
    public void Move()
    {
        
        Vector3 randomDir = Random.insideUnitSphere;
        // The unit-sphere sample is flattened to the ground plane, so the target lies up to 8
        // units away horizontally.
        randomDir = new Vector3(randomDir.x, 0, randomDir.z);
        destination = transform.position + randomDir * 8;
        movingTime = Random.Range(movingTimeRange1, movingTimeRange2);
        moving = true;
    }
}
