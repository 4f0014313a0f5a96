using UnityEngine;

public class QuizItem : MonoBehaviour
{
    //Solved mark of the grid item
    public GameObject Answered;
}
