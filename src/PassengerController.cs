/*
 * Tracks one passenger's mood and keeps it in step with the level's neutral, angry and sad lists,
 * the mood material, the detector objects and the sounds. SetAngry and SetSad move the passenger
 * into their list at once. GettingHug and GettingApologized park it in state 4 and schedule
 * SetNeutral with Invoke, so it joins the neutral list only when that timer fires. ChangeState
 * sets the number, material and detectors without touching lists or sounds. PassengerMovement
 * reads state and beingAppologized each frame to decide whether to shake.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassengerController : MonoBehaviour
{
    /// <summary>
    /// Besides the three tooltip values, 4 marks a passenger that is waiting for SetNeutral after a
    /// hug or an apology.
    /// </summary>
    [Tooltip("0: neutral, 1:angry, 2:sad")]
    public int state = 0;
    [Space(10)]
    public Material neutral;
    public Material angry;
    public Material sad;
    [Space(10)]
    public GameObject sadDetector;
    public GameObject angryDetector;
    [Space(10)]
    public float happinesTime;
    public bool happy = false;
    public MeshRenderer meshRenderer;
    /// <summary>
    /// Found in Awake on the same object; it is the key used in every LevelManager list.
    /// </summary>
    PassengerMovement passengerMovement;
    public GameObject smileGO;
    public GameObject angryGO;
    public AudioSource audioSource;
    public List<AudioClip> angrySounds;
    public List<AudioClip> sadSounds;
    public List<AudioClip> happySounds;
    public AudioClip clipAbrazo;
    public AudioClip clipDisculpar;
    public bool beingAppologized;
    public bool firstTime = true;
    void Awake()
    {
        passengerMovement = GetComponent<PassengerMovement>();
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Leaves the sad list at once but joins the neutral list only when SetNeutral fires after
    /// hugTime. Until then state is 4, which no check here counts as angry or sad. happy clears on
    /// its own happinesTime timer.
    /// </summary>
    public void GettingHug(float hugTime)
    {
        if (LevelManager.instance.sadPassengers.Contains(passengerMovement)) LevelManager.instance.sadPassengers.Remove(passengerMovement);

        audioSource.PlayOneShot(clipAbrazo);
        state = 4;
        happy = true;
        Invoke("HappyEnd", happinesTime);
        sadDetector.SetActive(false);
        Invoke("SetNeutral", hugTime);
    }

    /// <summary>
    /// Unlike GettingHug, this leaves the angry list alone; SetNeutral removes the passenger from
    /// it once apologizeTime has passed. Movement stops at once.
    /// </summary>
    public void GettingApologized(float apologizeTime)
    {
        audioSource.PlayOneShot(clipDisculpar);
        passengerMovement.moving = false;
        beingAppologized = true;
        state = 4;
        happy = true;
        Invoke("HappyEnd", happinesTime);
        angryDetector.SetActive(false);
        Invoke("SetNeutral", apologizeTime);
    }

    public void SetNeutral()
    {
        state = 0;
        beingAppologized = false;
        smileGO.SetActive(true);
        // Random.Range with ints excludes its upper bound, so the index runs from 0 to Count-1.
        // Each sound list must therefore hold at least one clip.
        audioSource.PlayOneShot(happySounds[Random.Range(0,happySounds.Count)]);
        if (LevelManager.instance.angryPassengers.Contains(passengerMovement)) LevelManager.instance.angryPassengers.Remove(passengerMovement);
        if (!LevelManager.instance.neutralPassengers.Contains(passengerMovement)) LevelManager.instance.neutralPassengers.Add(passengerMovement);

        sadDetector.SetActive(false);
        angryDetector.SetActive(false);
        meshRenderer.material = neutral;
    }

    public void SetAngry()
    {
        // The sound and the angry marker fire only on entering state 1. Repeated calls while
        // already angry stay silent but still refresh the lists and the end check.
        if (state != 1)
        {
            angryGO.SetActive(true);
            audioSource.PlayOneShot(angrySounds[Random.Range(0, angrySounds.Count)]);
        }
        state = 1;
        if (LevelManager.instance.neutralPassengers.Contains(passengerMovement)) LevelManager.instance.neutralPassengers.Remove(passengerMovement);
        if (LevelManager.instance.sadPassengers.Contains(passengerMovement)) LevelManager.instance.sadPassengers.Remove(passengerMovement);
        if (!LevelManager.instance.angryPassengers.Contains(passengerMovement)) LevelManager.instance.angryPassengers.Add(passengerMovement);

        sadDetector.SetActive(false);
        angryDetector.SetActive(true);
        meshRenderer.material = angry;
        LevelManager.instance.CheckEnd();
    }

    public void SetSad()
    {
        // Unlike SetAngry, the sound plays on every call, even when the passenger is already sad.
        audioSource.PlayOneShot(sadSounds[Random.Range(0, sadSounds.Count)]);
        state = 2;
        if (LevelManager.instance.neutralPassengers.Contains(passengerMovement)) LevelManager.instance.neutralPassengers.Remove(passengerMovement);
        if (!LevelManager.instance.sadPassengers.Contains(passengerMovement)) LevelManager.instance.sadPassengers.Add(passengerMovement);

        sadDetector.SetActive(true);
        meshRenderer.material = sad;
    }

    /// <summary>
    /// Changes visuals only: no list changes, sounds or markers. Any other value just stores the
    /// number.
    /// </summary>
    public void ChangeState(int state)
    {
        this.state = state;
        if(state == 0)
        {
            sadDetector.SetActive(false);
            angryDetector.SetActive(false);
            meshRenderer.material = neutral;
        }else if (state == 1)
        {
            sadDetector.SetActive(false);
            angryDetector.SetActive(true);
            meshRenderer.material = angry;
        }else if(state == 2)
        {
            sadDetector.SetActive(true);
            meshRenderer.material = sad;
        }
    }
    void HappyEnd()
    {
        happy = false;
    }

}
