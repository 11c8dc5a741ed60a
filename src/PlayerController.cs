/*
 * Moves the player with the arrow keys and runs a small state machine: 0 free, 1 hugging, 2
 * apologizing. In state 0, Z apologizes to every collider on apologizeMask within
 * apologizeRadious. Hug, called from outside, pulls the player toward a target. Each action starts
 * a coroutine that returns state to 0 after hugTime or apologizeTime. While state is 2, Update
 * does nothing, so the player stays braked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float acceleration;
    public float speed;
    [Space(10)]
    public float hugTime;
    public float apologizeTime;
    public float apologizeRadious;
    [Space(10)]
    public LayerMask apologizeMask;
    [Tooltip("0:Free, 1:Hugging, 2:Apologizing")]
    public int state = 0;
    Rigidbody rb;
    Transform hugTarget;
    [HideInInspector]
    public bool playerAlive = true;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (playerAlive)
        {
            if (state == 0)
            {
                Vector3 movement = Vector3.zero;
                if (Input.GetKey(KeyCode.UpArrow))
                {

                    // Held keys add up, so a diagonal gets about 1.41 times the push of one key
                    // before the speed cap applies.
                    movement += Vector3.forward * acceleration * Time.deltaTime;
                }
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    movement += -Vector3.forward * acceleration * Time.deltaTime;
                }
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    movement += Vector3.left * acceleration * Time.deltaTime;
                }
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    movement += Vector3.right * acceleration * Time.deltaTime;
                }


                if (movement != Vector3.zero)
                {
                    // Drag is low while steering and high with no key held, so the player brakes
                    // quickly on release.
                    rb.drag = 0.1f;
                    rb.AddForce(movement, ForceMode.Acceleration);
                    transform.forward = Vector3.Lerp(transform.forward, rb.velocity, Time.deltaTime * 4f);
                }
                else
                {
                    rb.drag = 20f;
                }

                if (rb.velocity.magnitude > speed)
                {
                    rb.velocity = rb.velocity.normalized * speed;
                }
                else
                {
                    // Z is read only in frames where the speed was under the cap.
                    if (Input.GetKeyDown(KeyCode.Z))
                    {
                        Debug.DrawRay(-transform.right, transform.right, Color.green);
                        Collider[] colliders = Physics.OverlapSphere(transform.position, apologizeRadious, apologizeMask);
                        if(colliders.Length > 0)
                        {
                            Vector3 avgDir = Vector3.zero;
                            foreach (Collider col in colliders)
                            {
                                Debug.Log("Abrazando a " + col.name);
                                avgDir += col.transform.position - transform.position;
                                transform.forward = col.transform.position - transform.position;
                                // Each collider on the mask must carry an AngryDetector. Every
                                // passenger found is apologized to and starts its own coroutine.
                                // All of them wait apologizeTime from the same frame, and the
                                // player ends up facing the last one.
                                col.GetComponent<AngryDetector>().passengerController.GettingApologized(apologizeTime);
                                state = 2;
                                rb.drag = 20f;
                                rb.velocity = Vector3.zero;
                                StartCoroutine(ApologizeCoroutine());
                            }
                        }
                        else
                        {
                            Debug.Log("Nadie a quien abrazar");
                        }
                    }
                }

                
            }
            else if(state == 1)
            {
                // Pulls until within 1.05 units, and drag keeps whatever value it had. Reaching
                // the target does not end the hug; only HugCoroutine does.
                if (Vector3.Distance(transform.position, hugTarget.position) > 1.05f)
                {
                    Debug.DrawRay(transform.position, hugTarget.position - transform.position,Color.magenta);
                    rb.AddForce((hugTarget.position - transform.position).normalized * acceleration * Time.deltaTime, ForceMode.Acceleration);
                }

                if (rb.velocity.magnitude > speed)
                {
                    rb.velocity = rb.velocity.normalized * speed;
                }
            }
        }
        
    }

    public void Hug(Transform sadPassengerTransform)
    {
        hugTarget = sadPassengerTransform;
        state = 1;
        GameManager.instance.increaseScore();
        StartCoroutine(HugCoroutine());
      
    }
    /// <summary>
    /// Takes the same braking steps as the Z branch, without telling any passenger.
    /// </summary>
    public void Apologize()
    {
        state = 2;
        rb.drag = 20f;
        rb.velocity = Vector3.zero;
        StartCoroutine(ApologizeCoroutine());
    }

    IEnumerator HugCoroutine()
    {
        yield return new WaitForSeconds(hugTime);
        // Sets 0 even if another action has changed the state in the meantime.
        state = 0;
    }
    IEnumerator ApologizeCoroutine()
    {
        yield return new WaitForSeconds(apologizeTime);
        state = 0;
    }
}
