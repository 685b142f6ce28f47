/*
 * Handles the player's death. Falling below y -15 shows the lose screen at once. Hitting an object
 * tagged "Engel" first shows a watch-video panel with a scrollbar that fills over about two
 * seconds. If that countdown ends with DeadCorrect still set, Yanma shows the lose screen, saves a
 * new high score and schedules a random ad. A finished rewarded ad reaches ContiuneGame through
 * AdsManager, and the continue button then restores time, movement and play. MainScript's
 * isPlaying is cleared on each death, so these checks fire once per run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Dead : MonoBehaviour
{
    public static Dead Instance { get; set; }
    public Canvas YanmaCanvas;
    public Canvas OyunCanvas;
    public Canvas WatchVideoCanvas;
    public Canvas ContiuneGameCanvas;
    public GameObject CanvasMainButton;
    public Rigidbody parentRG;
    public Animator YanmaAnimator;
    bool IncreaseTime;
    public bool DeadCorrect;
    public float AdTime;
    public Scrollbar myScroll;
    public Text ScoreText, YouLoseText;
    public GameObject BestScore;
    public Transform playerTransform;
    GameObject CollisionObject;
    /// <summary>
    /// Holds the running countdown coroutine so ContiuneGame can stop that exact instance.
    /// </summary>
    IEnumerator ExtraLifePanel;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        YanmaAnimator.speed = 0;
        playerTransform = TemelHareket.Instance.Player.transform;
    }
    void Update()
    {
        if (IncreaseTime)
        {
            AdTime += Time.deltaTime;
            // The scrollbar size runs from 0 to 1 over two seconds; at AdTime 1.05 the size is
            // 0.525. The 2.1 s wait below lets it reach full.
            myScroll.size = AdTime / 2;
        }
        // The isPlaying test, cleared two lines later, keeps this from running again on the
        // following frames.
        if (playerTransform.position.y < -15 && MainScript.Instance.isPlaying)
        {
            Yanma();
            DeadCorrect = true;
            MainScript.Instance.isPlaying = false;
        }
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Engel" && MainScript.Instance.isPlaying)
        {
            // The started coroutine is kept in ExtraLifePanel as well, so a finished ad can cancel
            // it before it calls Yanma.
            StartCoroutine(ExtraLifePanel = SeeExtraLifePanel());
            DeadCorrect = true;
            CollisionObject = other.gameObject;
            MainScript.Instance.isPlaying = false;
        }
    }
    public void Yanma()
    {
        YanmaAnimator.speed = 1;
        YanmaCanvas.enabled = true;
        OyunCanvas.enabled = false;
        ScoreText.text = ((int)LevelManager.Instance.Score).ToString();
        // Turns slider progress into a whole percent. With min 0, max 100 and value 42.7 this
        // gives (42.7 / 100) * 100 = 42.7, truncated to "% 42 Completed!".
        YouLoseText.text = "% "+ (int)((LevelManager.Instance.LevelSeeSlider.value - LevelManager.Instance.LevelSeeSlider.minValue) / (LevelManager.Instance.LevelSeeSlider.maxValue - LevelManager.Instance.LevelSeeSlider.minValue) *100f) + " Completed!";
        if (LevelManager.Instance.Score > PlayerPrefs.GetInt("HigScore"))
        {
            PlayerPrefs.SetInt("HigScore", (int)LevelManager.Instance.Score);
            BestScore.SetActive(true);
        }
        // The Invoke runs on the AdsManager component, so the random ad attempt happens two
        // seconds after the lose screen opens.
        AdsManager.Instance.Invoke("RandomOpenAds", 2f);
    }
    public void PlayAgain()
    {
        YanmaAnimator.SetBool("PlayAgain", true);
        // The 1.6 s delay lets the PlayAgain animation play before scene 0 reloads.
        Invoke("OpenRetry", 1.6f);
    }
    void OpenRetry()
    {
        SceneManager.LoadScene(0);
    }
    public IEnumerator SeeExtraLifePanel()
    {
        CanvasMainButton.SetActive(false);
        MainScript.Instance.isPlaying = false;
        GetComponentInParent<TemelHareket>().enabled = false;
        WatchVideoCanvas.enabled = true;
        IncreaseTime = true;

        parentRG.velocity = Vector3.zero;
        OyunCanvas.enabled = false;
        // WaitForSeconds uses scaled time, so while a rewarded ad holds Time.timeScale at 0 this
        // wait does not advance.
        yield return new WaitForSeconds(2.1f);
        // DeadCorrect is cleared when the player continues, which skips the lose screen here.
        if (DeadCorrect)
        {
            WatchVideoCanvas.enabled = false;
            IncreaseTime = false;
            AdTime = 0;
            Yanma();
        }
    }
    /// <summary>
    /// Removes the obstacle that was hit so the resumed run does not collide with it again, clears
    /// DeadCorrect and stops the pending countdown so it does not show the lose screen.
    /// </summary>
    public void ContiuneGame()
    {
        Destroy(CollisionObject);
        YanmaCanvas.enabled = false;
        ContiuneGameCanvas.enabled = true;
        WatchVideoCanvas.enabled = false;
        DeadCorrect = false;
        StopCoroutine(ExtraLifePanel);
    }
    public void ContiuneGameButtonClick()
    {
        DeadCorrect = false;
        IncreaseTime = false;
        AdTime = 0;
        YanmaAnimator.speed = 0;
        ContiuneGameCanvas.enabled = false;
        OyunCanvas.enabled = true;
        GetComponentInParent<TemelHareket>().enabled = true;
        // Undoes the zero time scale set when the rewarded ad started.
        Time.timeScale = 1;
        MainScript.Instance.isPlaying = true;
        CanvasMainButton.SetActive(true);
    }
}
