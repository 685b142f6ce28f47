using UnityEngine;
using UnityEngine.Advertisements;
/// <summary>
/// Scene-level ad helper; other scripts reach it through the static Instance set in Awake.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance { get; set; }
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Rolls 0..7 and shows nothing on 3..7, so an ad appears on about 3 in 8 calls. A roll of 0 or
    /// 1 whose placement is not ready steps to the next placement, ending at 2, which breaks
    /// whether or not it showed.
    /// </summary>
    public void RandomOpenAds()
    {
        int RndInt = Random.Range(0, 8);
        if (RndInt < 3)
        {
            while (true)
            {
                if (RndInt == 0)
                {
                    if (Advertisement.IsReady("video"))
                    {
                        Advertisement.Show("video");
                    }
                    else
                    {
                        RndInt++;
                        continue;
                    }
                    break;
                }
                else if (RndInt == 1)
                {
                    if (Advertisement.IsReady("shortvideo"))
                    {
                        Advertisement.Show("shortvideo");
                    }
                    else
                    {
                        RndInt++;
                        continue;
                    }
                    break;
                }
                else if (RndInt == 2)
                {
                    if (Advertisement.IsReady("photo"))
                    {
                        Advertisement.Show("photo");
                    }
                    break;
                }
            }
        }
    }
    public void RewardedVideoWatch()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // Pauses the game while the ad plays; after a finished ad ContiuneGameButtonClick sets
            // the time scale back to 1, after any other result ShowResul does.
            Time.timeScale = 0;
            var options = new ShowOptions { resultCallback = ShowResul };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    /// <summary>
    /// Only a finished ad grants the continue; skipped or failed results resume time so the
    /// countdown goes on to the lose screen.
    /// </summary>
    private void ShowResul(ShowResult showResult)
    {
        switch (showResult)
        {
            case ShowResult.Skipped:
                Time.timeScale = 1;
                break;
            case ShowResult.Finished:
                Dead.Instance.ContiuneGame();
                break;
            case ShowResult.Failed:
                Time.timeScale = 1;
                break;
        }
    }
}
