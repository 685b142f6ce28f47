/*
 * Drives the player: a fixed forward z speed, and jumps made by holding and releasing. HeHold
 * starts a hold that grows HoldValue up to 0.4, and HeHoldEnded jumps with power HoldValue + 0.6.
 * A difficulty factor from the level scales gravity, speed and hold rate. Fifteen pooled dust
 * objects are reused as stains near the ground, and a half-second BugFormula check lifts, then
 * kills, a player whose z stops changing. Speed is forced to zero whenever MainScript's isPlaying
 * is off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class TemelHareket : MonoBehaviour
{
    public static TemelHareket Instance { get; set; }
    Vector2 touchPos;
    public GameObject TouchPosGm;
    public RectTransform TouchPosImageRect;
    public float Hiz, AsilHiz;
    Rigidbody myRb;
    public Transform CreateDust;
    Queue<GameObject> DustPool;
    public GameObject DustObject;
    [Range(0, 1)] public float HoldValue;
    public bool Holding, Jumping, Falling;
    public float LerpTime;
    public float JumpLerpTime;
    public float ForcePower;
    public Vector3 HedefPoint;
    public GameObject Player, PlayerObj;
    float ZorlukLevel;
    public float HoldTime;
    int ZipAdet;
    AudioSource PitSound;
    public AudioClip PitClip;
    void Awake()
    {
        DustPool = new Queue<GameObject>();
        // The pool is filled in Awake, before any CreateStain call can dequeue from it.
        CreatePool(DustPool, DustObject, 15);
        Instance = this;
    }
    void Start()
    {
        PitSound = this.GetComponent<AudioSource>();
        PitClip = PitSound.clip;
        // Integer division: a width of 1080 gives a scale of 5, and widths under 200 give 0.
        int TouchPosScale = Screen.width / 200;
        TouchPosGm.transform.localScale = new Vector3(TouchPosScale, TouchPosScale, 1);
        myRb = GetComponent<Rigidbody>();
        HedefPoint = Vector3.zero;
        // Integer division gives 1 for levels 0 to 99 and 2 for 100 to 199.
        ZorlukLevel = 1f + LevelManager.Instance.NowLevel / 100;
        // Physics.gravity is global, so this affects every rigidbody in the scene.
        Physics.gravity = new Vector3(0, -46.5f * ZorlukLevel, 0);
        AsilHiz = Hiz * ZorlukLevel;
        // Samples the position every half second, starting at once.
        InvokeRepeating("BugFormula",0,0.5f);
    }
    public void HeHold()
    {
        // ZipAdet counts holds since the last stain; CreateStain resets it to 0.
        Holding = true; ZipAdet++;
    }
    public void HeHoldEnded()
    {
        // Only the first two holds after a landing stain jump; from the third on, release just
        // resets the indicator.
        if (ZipAdet < 3)
        {
            Holding = false;
            // Jump power ranges from 0.6 for a tap to 1.0 for a full hold.
            JumpVoid(HoldValue + 0.6f);
            HoldValue = 0; HoldTime = 0;
            GetComponent<Animator>().SetBool("Jump", true);
        }
        TouchPosImageRect.localScale = new Vector3(0.2f, 0.2f, 1);
        touchPos = Vector2.zero; TouchPosGm.SetActive(false);
    }
    void JumpVoid(float JumpPower)
    {
        if (MainScript.Instance.isPlaying)
        {
            myRb.angularVelocity = Vector3.zero;
            myRb.velocity = new Vector3(0, 0, AsilHiz);
            // Half the extra difficulty applies to jumps, so ZorlukLevel 2 gives 1.5.
            float JumpDifficulty = ((ZorlukLevel - 1) / 2) + 1;
            // Power 1, ForcePower 1 and difficulty 1 give an upward force of 500 for one step.
            myRb.AddForce(new Vector3(0, 500 * JumpPower * ForcePower * JumpDifficulty, 0), ForceMode.Force);
        }
    }
    void JumpFalse() { GetComponent<Animator>().SetBool("Jump", false); }
    void FixedUpdate()
    {
        if (Holding)
        {
            // HoldTime grows by ZorlukLevel per second; at factor 1, a 0.5 s hold gives HoldValue
            // 0.2, and holds past 1 s stay at 0.4.
            HoldTime += Time.deltaTime * ZorlukLevel;
            float HoldProgress = Mathf.Clamp(HoldTime, 0, 1);
            HoldValue = Mathf.Lerp(0, 0.4f, HoldProgress);
            TouchPosImageRect.localScale = new Vector3(HoldProgress, HoldProgress, 1);
        }
        if (MainScript.Instance.isPlaying)
        {
            // Keeps the vertical velocity and fixes the forward speed.
            myRb.velocity = new Vector3(0, myRb.velocity.y, AsilHiz);
        }
        else
        {
            myRb.velocity = Vector3.zero;
        }
        if (Input.GetMouseButtonDown(0))
        {
            touchPos = Input.mousePosition;
            TouchPosGm.SetActive(true); TouchPosGm.transform.position = new Vector3(touchPos.x, touchPos.y, 0);
        }
        if (Input.touches.Length != 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                touchPos = Input.mousePosition;
            }
            else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
            {
                touchPos = Vector2.zero;
            }
        }
    }
    void CreatePool(Queue<GameObject> LoadList, GameObject LoadMaterial, int PoolCapasity)
    {
        for (int i = 0; i < PoolCapasity; i++)
        {
            GameObject SelectedGo = Instantiate(LoadMaterial, new Vector3(0, 0, 0), Quaternion.identity);
            LoadList.Enqueue(SelectedGo);
            SelectedGo.SetActive(false);
        }
    }
    public GameObject GetPoolEleman(Queue<GameObject> LoadList, Transform SendTransform)
    {
        GameObject Temp = LoadList.Dequeue();
        // Round robin: the taken object goes back to the end of the queue, so the sixteenth stain
        // reuses the first object.
        LoadList.Enqueue(Temp); Temp.transform.position = SendTransform.transform.position;
        Temp.SetActive(true);
        return Temp;
    }
    public void CreateStain()
    {
        // Stains appear only while the player is between heights 0 and 2.2.
        if (transform.position.y > 0)
        {
            if (transform.position.y < 2.2f)
            {
                GameObject GetCloneFromPool = GetPoolEleman(DustPool, CreateDust);
                GetCloneFromPool.transform.Rotate(new Vector3(0, (Random.value * 360), 0));
                ZipAdet = 0;
                // Disabling this component on death or win silences the landing sound.
                if (this.enabled)
                {
                    PitSound.PlayOneShot(PitClip);
                }
            }
        }
    }
    public void FalseJump()
    {
        GetComponent<Animator>().SetBool("Jump", false);
    }
    Vector3 TwoLastPos, LastPos;
    int tryInt;
    void BugFormula()
    {
        Vector3 LocationXyz = Player.transform.position;
        // Equal z across three samples means no forward progress for about one second.
        if (LocationXyz.z == LastPos.z && LocationXyz.z == TwoLastPos.z)
        {
            tryInt++;
            // tryInt is only ever increased, so the first stall in a scene lifts the player to y 3
            // and any later stall ends the run.
            if (tryInt == 1)
            {
                transform.position = new Vector3(transform.position.x, 3, transform.position.z);
            }
            else
            {
                if (MainScript.Instance.isPlaying)
                {
                    Dead.Instance.Yanma(); Dead.Instance.DeadCorrect = true;
                    MainScript.Instance.isPlaying = false;
                }
            }
            
        }
        // Shifts the two-sample history for the next check.
        TwoLastPos = LastPos;
        LastPos = LocationXyz;
    }
}
