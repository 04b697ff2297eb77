/*
 * Drives a player sprite's Animator from its parent's state and from where the parent faces
 * compared with the "Head" camera. It reads defeated from the parent's team controller, chosen by
 * tag. It groups the view angle into 0/40/70 values, sets TowardsMe and flips the sprite by a side
 * test. It sends a speed measured in FixedUpdate. A parent object is required.
 */
using UnityEngine;

public class EnemySpriteController : MonoBehaviour {
    
    Animator animator;
    public float Angle;
    public float mySpeed;
    private GameObject myCardboardMainCamera;
	private GameObject mySelf;
	public bool towardsMe = true;

	Vector3 lastPosition = Vector3.zero;
	Vector3 myPosition = Vector3.zero;

	// Use this for initialization
	void Start () {
		myCardboardMainCamera = GameObject.Find("Head");
		mySelf = transform.parent.gameObject;
        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

		if (transform.parent.tag.Equals ("TeamPlayer")) {
			animator.SetBool("defeated",GetComponentInParent<OwnTeamMovController>().defeated);
		} else if (transform.parent.tag.Equals ("TeamEnemy")) {
			animator.SetBool("defeated",GetComponentInParent<enemyMovController>().defeated);
		}


        // Vector3.Angle returns 0 to 180 degrees, so the result is 0 when both face the same way
        // and 180 when they face each other.
        Angle = Vector3.Angle(myCardboardMainCamera.transform.forward, mySelf.transform.forward);
        // Example: an angle of 100 degrees falls outside 0 to 90, so TowardsMe is true and the
        // sprite shows its front.
        if(Angle >= 270 || Angle <= 90)
        {
            towardsMe = false;
        }
        else
        {
            towardsMe = true;
        }
		myPosition = myCardboardMainCamera.transform.forward - mySelf.transform.forward;
        float whereIam = (mySelf.transform.rotation.eulerAngles.y) * Mathf.Deg2Rad;
        // Projects the difference of the forward vectors onto an axis set by the parent's yaw (cos
        // y times x, minus sin y times z); the sign decides the flip.
        whereIam = myPosition.x*Mathf.Cos(whereIam)+myPosition.z*Mathf.Cos(whereIam+90*Mathf.Deg2Rad);
        if(whereIam < 0)
        {
			GetComponent<SpriteRenderer>().flipX = true;
        }
        else
        {
			GetComponent<SpriteRenderer>().flipX = false;
        }
        // Views near the facing line map to 0, diagonals map to 40 and side-on views (67.5 to
        // 112.5) map to 70; for example, 50 degrees gives 40.
        if (Angle >= 337.5 || Angle <= 22.5)
        {
            animator.SetFloat("Angle", 0);
        }
        else if (Angle >= 22.5f && Angle <= 67.5f || Angle >= 292.5f && Angle <= 337.5f)
        {
            animator.SetFloat("Angle", 40);
        }
        else if (Angle >= 67.5f && Angle <= 112.5f || Angle >= 247.5f && Angle <= 292.5f)
        {
            animator.SetFloat("Angle", 70);
        }
        else if (Angle >= 112.5f && Angle <= 157.5f || Angle >= 202.5f && Angle <= 247.5f)
        {
            animator.SetFloat("Angle", 40);
        }
        else if (Angle >= 157.5f && Angle <= 202.5f)
        {
            animator.SetFloat("Angle", 0);
        }

        animator.SetFloat("Speed",mySpeed);
        animator.SetBool("TowardsMe", towardsMe);

    }
    void FixedUpdate()
    {
        // Distance moved since the last physics step divided by the step time; the first step
        // measures from the origin.
        mySpeed = ((transform.position - lastPosition).magnitude / Time.deltaTime);
        lastPosition = transform.position;
    }
}
