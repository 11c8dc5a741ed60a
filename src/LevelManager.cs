using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the passengers in three lists by mood, sends idle neutral ones wandering, turns a random
/// neutral one angry or sad every moodTime seconds, and ends the level when too many are angry.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;
    public List<PassengerMovement> neutralPassengers = new List<PassengerMovement>();
    public List<PassengerMovement> angryPassengers = new List<PassengerMovement>();
    public List<PassengerMovement> sadPassengers = new List<PassengerMovement>();
    [Space(10)]
    public PlayerController player;
    public float moodTime;
    public int maxAngryPassengers;
    float moodTimer;
    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (player.playerAlive)
        {
            foreach (PassengerMovement passenger in neutralPassengers)
            {
                if (!passenger.moving) passenger.Move();
            }
            moodTimer += Time.deltaTime;
            if (moodTimer >= moodTime)
            {
                moodTimer = 0;
                if (neutralPassengers.Count > 0)
                {
                    PassengerController passenger = neutralPassengers[Random.Range(0, neutralPassengers.Count)].passengerController;
                    if (Random.Range(0, 2) == 0) passenger.SetAngry();
                    else passenger.SetSad();
                }
            }
        }
    }

    public void CheckEnd()
    {
        if (angryPassengers.Count >= maxAngryPassengers)
        {
            player.playerAlive = false;
            Debug.Log("Game over: " + angryPassengers.Count + " passengers are angry");
        }
    }
}
