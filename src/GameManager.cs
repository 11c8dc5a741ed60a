using UnityEngine;

/// <summary>
/// Keeps the score, raised once per hug.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public int score = 0;
    void Awake()
    {
        instance = this;
    }

    public void increaseScore()
    {
        score++;
        Debug.Log("Score: " + score);
    }
}
