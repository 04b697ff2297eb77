/*
 * Animates the goalie's sprite from its parent EnemyGoalieScript. It passes on Defeated, flips the
 * sprite toward whichever side of the goalie's facing line the ball is on, and sets Catching when
 * the free ball is close. FixedUpdate records a measured speed.
 */
using UnityEngine;

public class GolieSpriteController : MonoBehaviour
{

    Animator animator;
    public float Angle;
    public float mySpeed;
    private GameObject myCardboardMainCamera;
	private GameObject mySelf;
    private GameObject theBall;
    private bool ballAtLeft;
    public bool towardsMe = true;
    Vector3 lastPosition = Vector3.zero;
    Vector3 myPosition = Vector3.zero;
    Vector3 distanceBall = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        myCardboardMainCamera = GameObject.Find("Head");
        theBall = GameObject.FindGameObjectWithTag("Ball");
		mySelf = transform.parent.gameObject;
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
        animator.SetBool("Defeated", mySelf.GetComponent<EnemyGoalieScript>().defeated);

        // Tests the ball against the line from the goalie through a point one unit ahead along its
        // forward.
        ballAtLeft = isLeft(mySelf.transform.position, mySelf.transform.position + mySelf.transform.forward, theBall.transform.position);
        if (ballAtLeft)
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }
        else
        {
            GetComponent<SpriteRenderer>().flipX = false;
        }
        distanceBall = mySelf.transform.position - theBall.transform.position;
        // Example: a free ball 2.5 units away sets Catching; once the goalie holds it, Catching
        // turns off.
        if (Mathf.Sqrt(distanceBall.sqrMagnitude) < 3 && !GetComponentInParent<EnemyGoalieScript>().isBallAttached)
        {
            animator.SetBool("Catching", true);
        }
        else
        {
            animator.SetBool("Catching", false);
        }

    }
    void FixedUpdate()
    {
        mySpeed = ((transform.position - lastPosition).magnitude / Time.deltaTime);
        lastPosition = transform.position;
    }
    public bool isLeft(Vector3 a, Vector3 b, Vector3 c)
    {
        // Sign of the XZ cross product of (b - a) and (c - a); a positive value is what this
        // method reports as left.
        return ((b.x - a.x) * (c.z - a.z) - (b.z - a.z) * (c.x - a.x)) > 0;
    }
}
