/*
 * Builds the game in code and drives it: Build clears the static engine, then creates a managers
 * object, a player and the given number of passengers on a circle of radius 4, wiring their tuning
 * values, shared materials, clips and hidden detector children. Run turns seconds into fixed
 * engine frames with the same keys held throughout, and Print writes the clock, the player and
 * each passenger. Build must run first, since Run and Print read the fields it sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Does the engine's part: builds the editor's scene and runs its frames.</summary>
public class Scene
{
    /// <summary>
    /// Fixed step of 0.02 seconds, 50 frames per second.
    /// </summary>
    public const float FrameTime = 1f / 50;
    public PlayerController player;
    public GameManager gameManager;
    public LevelManager levelManager;
    public List<PassengerController> passengers = new List<PassengerController>();

    public static Scene Build(int passengerCount)
    {
        Engine.Clear();
        Scene scene = new Scene();
        GameObject manager = new GameObject("Managers");
        scene.gameManager = manager.AddComponent<GameManager>();
        LevelManager level = scene.levelManager = manager.AddComponent<LevelManager>();
        level.moodTime = 3;
        level.maxAngryPassengers = passengerCount;

        GameObject playerObject = new GameObject("Player");
        playerObject.AddComponent<Rigidbody>();
        playerObject.AddComponent<Collider>();
        // One player object is shared: the level manager reads it to check playerAlive, and Print
        // and the tests reach it through scene.player.
        PlayerController player = level.player = scene.player = playerObject.AddComponent<PlayerController>();
        player.acceleration = 2000;
        player.speed = 5;
        player.hugTime = 1;
        player.apologizeTime = 1;
        player.apologizeRadious = 2;
        // Bit 8 matches the layer given to each angry detector below, so the player's overlap
        // search can find angry detectors and no other collider.
        player.apologizeMask = 1 << 8;

        // One set of materials serves all passengers; the order neutral, angry, sad matches the
        // states 0, 1 and 2 that the tests check by material name.
        Material[] materials = { new Material { name = "neutral" }, new Material { name = "angry" }, new Material { name = "sad" } };
        for (int i = 0; i < passengerCount; i++)
        {
            // Spaces passengers evenly: with 4, the angles are 0, 90, 180 and 270 degrees, placing
            // them at (4,0,0), (0,0,4), (-4,0,0) and (0,0,-4).
            float angle = 2 * (float)Math.PI * i / passengerCount;
            PassengerController passenger = Passenger("Passenger " + (i + 1), new Vector3(4 * (float)Math.Cos(angle), 0, 4 * (float)Math.Sin(angle)), materials);
            level.neutralPassengers.Add(passenger.GetComponent<PassengerMovement>());
            scene.passengers.Add(passenger);
        }
        return scene;
    }

    static PassengerController Passenger(string name, Vector3 position, Material[] materials)
    {
        GameObject passenger = new GameObject(name);
        passenger.transform.position = position;
        // Stands for the floor's friction, so a passenger that stops pushing comes to rest.
        passenger.AddComponent<Rigidbody>().drag = 1;
        passenger.AddComponent<Collider>();
        PassengerMovement movement = passenger.AddComponent<PassengerMovement>();
        PassengerController controller = movement.passengerController = passenger.AddComponent<PassengerController>();
        movement.speed = 1;
        movement.acceleration = 500;
        movement.movingTimeRange1 = 1;
        movement.movingTimeRange2 = 3;
        movement.angryVibrationScale = 0.01f;
        controller.neutral = materials[0];
        controller.angry = materials[1];
        controller.sad = materials[2];
        controller.meshRenderer = passenger.AddComponent<MeshRenderer>();
        controller.meshRenderer.material = materials[0];
        controller.audioSource = passenger.AddComponent<AudioSource>();
        controller.angrySounds = new List<AudioClip> { Clip("grumble") };
        controller.sadSounds = new List<AudioClip> { Clip("sob") };
        controller.happySounds = new List<AudioClip> { Clip("laugh") };
        controller.clipAbrazo = Clip("hug");
        controller.clipDisculpar = Clip("sorry");
        controller.happinesTime = 2;
        controller.smileGO = Child(passenger, "smile");
        controller.angryGO = movement.angryGO = Child(passenger, "angry icon");

        controller.angryDetector = Detector(passenger, "angryDetector");
        controller.angryDetector.layer = 8;
        controller.angryDetector.AddComponent<AngryDetector>().passengerController = controller;
        controller.sadDetector = Detector(passenger, "sadDetector");
        controller.sadDetector.AddComponent<SadDetector>().passengerController = controller;
        return controller;
    }

    static GameObject Detector(GameObject parent, string name)
    {
        GameObject detector = Child(parent, name);
        Collider trigger = detector.AddComponent<Collider>();
        // Touches the player's default 0.5-radius collider once their centres are within 1.5
        // units.
        trigger.radius = 1;
        trigger.isTrigger = true;
        // Hidden detectors are skipped by the engine's active-object search, so they neither fire
        // triggers nor turn up in overlap searches until switched on.
        detector.SetActive(false);
        return detector;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(parent.name + " " + name);
        child.transform.parent = parent.transform;
        return child;
    }

    public void Run(float seconds, params KeyCode[] keys)
    {
        // Rounds to whole frames with at least one: 0.3 seconds gives 15 frames, and 0.01 gives
        // 0.5, which rounds to 0 and is raised to 1.
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
        // Keys are held for every frame of the call, so a key counts as newly pressed only in the
        // first frame of a Run whose previous frame lacked it.
        for (int i = 0; i < frames; i++) Engine.Frame(FrameTime, keys);
    }

    public void Print()
    {
        Console.WriteLine("t={0:F2} player {1} state {2} alive {3} score {4}", Time.time, player.transform.position, player.state, player.playerAlive, gameManager.score);
        foreach (PassengerController passenger in passengers)
        {
            Console.WriteLine("  {0} {1} state {2} {3}", passenger.name, passenger.transform.position, passenger.state, passenger.meshRenderer.material.name);
        }
    }
}
