using UnityEngine;

/// <summary>
/// Sits on a passenger's angryDetector object, on a layer in the player's apologizeMask, so that
/// the player's Z can find the passenger to apologise to.
/// </summary>
public class AngryDetector : MonoBehaviour
{
    public PassengerController passengerController;
}
