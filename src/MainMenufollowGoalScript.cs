using UnityEngine;

public class MainMenufollowGoalScript : MonoBehaviour
{

    private GameObject goal;
    // Start is called before the first frame update
    void Start()
    {
        goal = GameObject.Find("GoalTeam1");
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(goal.transform);
    }
}
