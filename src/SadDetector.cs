using UnityEngine;

/// <summary>
/// Sits on a passenger's sadDetector object, which SetSad switches on: the player walking into it
/// hugs the passenger.
/// </summary>
public class SadDetector : MonoBehaviour
{
    public PassengerController passengerController;
    void OnTriggerEnter(Collider other)
    {
        PlayerController player = other.GetComponent<PlayerController>();
        if (player != null)
        {
            player.Hug(passengerController.transform);
            passengerController.GettingHug(player.hugTime);
        }
    }
}
