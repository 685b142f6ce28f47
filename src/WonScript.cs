/*
 * Handles stars and the finish line. A trigger tagged Star adds score and destroys the star.
 * WonTag calls Kazanma, which stops the player, shows the win canvas, saves the next level and any
 * new high score. NextLevel plays the exit animation, sets ThisNewLevel for MainScript and reloads
 * scene 0 after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class WonScript : MonoBehaviour
{
    public Rigidbody parentRG;
    public Canvas KazanmaCanvas;
    public Canvas OyunCanvas;
    public Animator KazanmaAnimator;
    public Animator PlayerAnimator;
    int NwLevel;
    public Text ScoreText;
    public GameObject BestScore;
    void Start()
    {
        KazanmaAnimator.speed = 0;
        // The level is read once at start; without a saved key this is 1, as in MainScript, so a win saves 2.
        NwLevel = PlayerPrefs.GetInt("PlayerLevel", 1);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Star")
        {
            LevelManager.Instance.AddScore();
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "WonTag")
        {
            Kazanma();
        }
    }
    void Kazanma()
    {
        PlayerAnimator.SetBool("Won", true);
        PlayerPrefs.SetInt("PlayerLevel", 1);
        GetComponentInParent<TemelHareket>().enabled = false;
        parentRG.velocity = Vector3.zero;
        OyunCanvas.enabled = false;
        KazanmaCanvas.enabled = true;
        KazanmaAnimator.speed = 1;
        PlayerPrefs.SetInt("PlayerLevel", NwLevel + 1);
        ScoreText.text = ((int)LevelManager.Instance.Score).ToString();
        // Clearing isPlaying stops scoring and the death checks.
        MainScript.Instance.isPlaying = false;
        if(LevelManager.Instance.Score > PlayerPrefs.GetInt("HigScore"))
        {
            PlayerPrefs.SetInt("HigScore", (int)LevelManager.Instance.Score);
            BestScore.SetActive(true);
        }
    }
    public void NextLevel()
    {
        KazanmaAnimator.SetBool("NextLevel", true);
        // The two-second delay lets the NextLevel animation play before the reload.
        Invoke("OpenRetry", 2f);
        PlayerPrefs.SetInt("ThisNewLevel", 1);
    }
    void OpenRetry()
    {
        SceneManager.LoadScene(0);
    }
}
