using UnityEngine;

public class EnemyKickScript : MonoBehaviour {

    private float Attack;
    private float Defense;
    private float MoveSpeed;
    private enemyMovController[] enemyPlayers;

	// Use this for initialization
	void Start ()
    {
        Attack = GetComponent<enemyMovController>().Attack;
        Defense = GetComponent<enemyMovController>().Defense;
        MoveSpeed = GetComponent<enemyMovController>().moveSpeed;
	}
	
	// Update is called once per frame
	void Update ()
    {
		

	}
}
