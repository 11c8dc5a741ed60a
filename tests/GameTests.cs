/*
 * Drives the example scene frame by frame to check walking speed and stopping, apologising only
 * within reach, hugging a sad passenger by walking into it, wandering and shaking, mood changes
 * with their lists, materials and detectors, and game over. Each test builds a fresh scene through
 * Start, which also points the console at log so logged messages can be asserted.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test reads only its own log.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    // Builds the example's scene, runs its first frame and captures what it logs.
    Scene Start(int passengers)
    {
        Console.SetOut(log);
        Scene scene = Scene.Build(passengers);
        // One frame runs Awake and Start and the level manager's first Update, which sets the
        // neutral passengers moving.
        scene.Run(0.02f);
        return scene;
    }

    [Fact]
    public void WalkAcceleratesCapsStopsAndFacesVelocity()
    {
        Scene scene = Start(2);
        scene.Run(1, KeyCode.LeftArrow);
        // Capped at speed 5, the player covers about 5 units in a second, not 20.
        Assert.InRange(scene.player.transform.position.x, -6f, -4f);
        Assert.True(scene.player.transform.forward.x < -0.9f);
        scene.Run(1);
        Assert.True(scene.player.GetComponent<Rigidbody>().velocity.magnitude < 0.01f);
    }

    [Fact]
    public void ApologiseCalmsAngryPassengersInRangeOnly()
    {
        Scene scene = Start(2);
        PassengerController passenger = scene.passengers[0];
        PassengerMovement movement = passenger.GetComponent<PassengerMovement>();
        passenger.SetAngry();
        // Four units away is out of reach: the overlap test succeeds only within apologizeRadious
        // 2 plus the detector's radius 1, so 3 units.
        scene.player.transform.position = passenger.transform.position + new Vector3(4, 0, 0);
        scene.Run(0.02f, KeyCode.Z);
        Assert.Contains("Nadie a quien abrazar", log.ToString());
        Assert.Equal(1, passenger.state);
        Assert.Equal(0, scene.player.state);

        scene.player.transform.position = passenger.transform.position + new Vector3(2, 0, 0);
        // A frame without Z first, so the Z in the next frame is a new press rather than a held
        // key.
        scene.Run(0.02f);
        scene.Run(0.02f, KeyCode.Z);
        Assert.Equal(4, passenger.state);
        Assert.Equal(2, scene.player.state);
        scene.Run(1.5f);
        Assert.Equal(0, passenger.state);
        Assert.DoesNotContain(movement, scene.levelManager.angryPassengers);
        Assert.Contains(movement, scene.levelManager.neutralPassengers);
        Assert.Equal(0, scene.player.state);
        // Called directly while nothing nearby is angry, Apologize must still put the player in
        // state 2, unlike the Z press at 4 units, which left it at 0.
        scene.player.Apologize();
        scene.Run(0.02f);
        Assert.Equal(2, scene.player.state);
    }

    [Fact]
    public void WalkingIntoSadPassengerHugsIt()
    {
        Scene scene = Start(1);
        PassengerController passenger = scene.passengers[0];
        PassengerMovement movement = passenger.GetComponent<PassengerMovement>();
        passenger.SetSad();
        movement.moving = false;
        // Starting 2.5 units off, the player must close 1 unit to reach the 1.5-unit touch
        // distance of its 0.5 collider and the 1-radius sad detector within 15 frames.
        scene.player.transform.position = passenger.transform.position + new Vector3(2.5f, 0, 0);
        scene.Run(0.3f, KeyCode.LeftArrow);
        Assert.Equal(1, scene.gameManager.score);
        Assert.Equal(1, scene.player.state);
        Assert.Equal(4, passenger.state);
        Assert.DoesNotContain(movement, scene.levelManager.sadPassengers);
        scene.Run(1.1f);
        Assert.Equal(0, passenger.state);
        Assert.Contains(movement, scene.levelManager.neutralPassengers);
        Assert.Equal(0, scene.player.state);
    }

    [Fact]
    public void PassengersWanderLeanAndShakeWhileAngry()
    {
        Scene scene = Start(2);
        PassengerMovement movement = scene.passengers[0].GetComponent<PassengerMovement>();
        Vector3 start = movement.transform.position;
        Assert.True(movement.moving);
        Assert.Equal(start.y, movement.destination.y);
        Assert.True(Vector3.Distance(start, movement.destination) <= 8);
        scene.Run(0.5f);
        Assert.True(Vector3.Distance(movement.transform.position, movement.destination) < Vector3.Distance(start, movement.destination) || !movement.moving);
        Assert.True(movement.GetComponent<Rigidbody>().velocity.magnitude <= 1.2f);
        Assert.NotEqual(Vector3.up, movement.transform.up);

        // Held still, an angry passenger still shakes.
        scene.passengers[0].SetAngry();
        movement.moving = false;
        // Drag 1000 over 0.02 seconds makes the factor max(0, 1 - 20) = 0, so physics leaves the
        // position alone and any change must come from the shaking.
        movement.GetComponent<Rigidbody>().drag = 1000;
        scene.Run(0.02f);
        Vector3 position = movement.transform.position;
        scene.Run(0.02f);
        Assert.NotEqual(position, movement.transform.position);
    }

    [Fact]
    public void MoodsChangeEveryMoodTimeAndKeepListsInStep()
    {
        Scene scene = Start(4);
        // With moodTime 3, 3.1 seconds plus the first 0.02 holds exactly one mood change; the next
        // would come at 6.
        scene.Run(3.1f);
        LevelManager level = scene.levelManager;
        Assert.Equal(3, level.neutralPassengers.Count);
        Assert.Equal(1, level.angryPassengers.Count + level.sadPassengers.Count);
        foreach (PassengerController passenger in scene.passengers)
        {
            string[] materials = { "neutral", "angry", "sad" };
            Assert.Equal(materials[passenger.state], passenger.meshRenderer.material.name);
            Assert.Equal(passenger.state == 1, passenger.angryDetector.activeSelf);
            Assert.Equal(passenger.state == 2, passenger.sadDetector.activeSelf);
        }
        PassengerController calm = scene.passengers.Find(p => p.state == 0);
        calm.ChangeState(2);
        Assert.Equal("sad", calm.meshRenderer.material.name);
        Assert.True(calm.sadDetector.activeSelf);
        calm.SetSad();
        calm.SetAngry();
        Assert.DoesNotContain(calm.GetComponent<PassengerMovement>(), level.sadPassengers);
    }

    [Fact]
    public void GameEndsWhenMaxAngryPassengersAreAngry()
    {
        Scene scene = Start(2);
        // maxAngryPassengers equals the passenger count, so the second angry passenger ends the
        // game with no frame run.
        scene.passengers[0].SetAngry();
        Assert.True(scene.player.playerAlive);
        scene.passengers[1].SetAngry();
        Assert.False(scene.player.playerAlive);
        Assert.Contains("Game over", log.ToString());

        Vector3 position = scene.player.transform.position;
        // Once the game is over, holding a key for a second must leave the player where it was.
        scene.Run(1, KeyCode.UpArrow);
        Assert.Equal(position, scene.player.transform.position);
    }
}
