/*
 * Builds the current level at scene start. It picks a color section from the level number, places
 * the level's path prefabs end to end along z, and colors the UI, player and materials. It then
 * scatters stars along the finished path. Each physics step it reports the player's z on the
 * progress slider and, while MainScript says play is on, grows the score. NowLevel must already be
 * set, since MainScript's Start writes it before this Start reads it, and LevelRenkIkilileri must
 * have at least 20 entries.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// One entry per level; LevelParts holds indices into PrefabYol and PrefabYolUzunluk, placed in
/// that order along z.
/// </summary>
[System.Serializable]
public class LevelSettings
{
    public int[] LevelParts;
}
[System.Serializable]
public class LevelColors
{
    public Color colorMain1, colorMain2;
    public float ExposureLevel;
    public Color BallColor;
}

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance { get; set; }
    public GameObject Player;
    public int NowLevel;
    /// <summary>
    /// Running z length of the placed path; after Start it is the total length used by the slider
    /// and the stars.
    /// </summary>
    public float LevelClonePathLenght;
    public GameObject StarGm;
    public float Score;
    public Color MainColor1, MainColor2, BallColor;
    public Material StainMat;
    public Image[] UIImages;
    public Text[] UITTexts;
    public Text ScoreText;
    [Header("Prefab Ayarları")]
    public GameObject[] PrefabYol;
    public float[] PrefabYolUzunluk;
    public Transform PathParent;
    [Header("Renk Ayarları")]
    public LevelColors[] LevelRenkIkilileri;
    [Header("Level Ayarları")]
    public LevelSettings[] LevellerVeAyarlar;
    [Header("Gösterge  Ayarları")]
    public Text NowLevelText;
    [Header("Gösterge  Ayarları")]
    public Text NextLevelText;
    [Header("Gösterge  Ayarları")]
    public Text HighScoreText0;
    [Header("Gösterge  Ayarları")]
    public Text HighScoreText1;
    public Slider LevelSeeSlider;
    public Image LevelSeeSliderImage;
    public Image NextLevelButtonImage;
    [Header("Renklendirme Malzeme  Ayarları")]
    public Material GameTextMaterial;
    public Material GameCubeMap;
    public Material PartMaterialOfPath;
    public Material BallMaterial;
    public Text TapToPlayText;
    public TrailRenderer myTrail;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        NowLevelText.text = NowLevel.ToString();
        NextLevelText.text = (NowLevel + 1).ToString();
        int ColorSection = NowLevel;
        // Levels above 19 step down by 10 until they reach 19 or less, so level 37 becomes 27 and
        // then 17. Sections 10 to 19 then repeat for higher levels.
        while (ColorSection > 19)
        {
            ColorSection -= 10;
        }
        // The colors must be set before the path loop, because CreatePrefabPath paints each clone
        // with MainColor1.
        MainColor1 = LevelRenkIkilileri[ColorSection].colorMain1;
        MainColor2 = LevelRenkIkilileri[ColorSection].colorMain2;
        BallColor = LevelRenkIkilileri[ColorSection].BallColor;
        for (int i = 0; i < LevellerVeAyarlar[NowLevel].LevelParts.Length; i++)
        {
            CreatePrefabPath(LevellerVeAyarlar[NowLevel].LevelParts[i]);
        }
        // PaintPlayer runs after the path is built, because it takes the last child of PathParent
        // as the finish line.
        PaintPlayer(ColorSection);
        // The 1.7 factor matches the z scale given to PathParent below, since the slider value is
        // the player's world z.
        LevelSeeSlider.maxValue = LevelClonePathLenght * 1.7f;
        // CreateStar needs the final LevelClonePathLenght, so it runs after every part is placed.
        CreateStar(ColorSection);
        StainMat.SetColor("_Color", BallColor);
        // Moving and stretching the parent after the clones are placed shifts and scales all of
        // them along z together.
        PathParent.position = new Vector3(0, 0, 5);
        PathParent.transform.localScale = new Vector3(1, 1, 1.7f);
        // Lightens MainColor2 by 0.3 per channel; (0.2, 0.5, 0.6) becomes (0.5, 0.8, 0.9), and
        // channels may pass 1.
        Color TextAndCubeColor = new Color(MainColor2.r + 0.3f, MainColor2.g + 0.3f, MainColor2.b + 0.3f, 1);
        GameCubeMap.SetColor("_Tint", TextAndCubeColor);
        PartMaterialOfPath.SetColor("_EmissionColor", MainColor2);
        GameCubeMap.SetFloat("_Exposure", LevelRenkIkilileri[ColorSection].ExposureLevel);
    }
    void CreatePrefabPath(int PathId)
    {
        // Adding half the length before and half after centres each clone on its span. With
        // lengths 10 then 6, the first sits at z 5 and the total becomes 10; the second sits at 13
        // and the total becomes 16.
        LevelClonePathLenght += (PrefabYolUzunluk[PathId] / 2);
        GameObject ClonedPath = Instantiate(PrefabYol[PathId], PathParent);
        ClonedPath.transform.position = new Vector3(0, 0, LevelClonePathLenght);
        var BoxSections = ClonedPath.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < BoxSections.Length; i++)
        {
            BoxSections[i].materials[0].EnableKeyword("_EmissionColor");
            BoxSections[i].materials[0].SetColor("_EmissionColor", MainColor1);
        }
        LevelClonePathLenght += (PrefabYolUzunluk[PathId] / 2);
    }
    void PaintPlayer(int Lvl)
    {
        NowLevelText.color = MainColor1;
        NextLevelText.color = MainColor1;
        LevelSeeSliderImage.color = MainColor1;
        GameTextMaterial.color = MainColor2;
        GameObject FinishLine = PathParent.transform.GetChild(PathParent.transform.childCount - 1).gameObject;
        ParticleSystem ScorePartLeft = FinishLine.GetComponentInChildren<ParticleSystem>();
        var mainModule = ScorePartLeft.main;
        if (Lvl != 19)
        {
            // The finish particles take the next section's color, with section 19 wrapping to
            // entry 0.
            mainModule.startColor = LevelRenkIkilileri[Lvl + 1].colorMain2;
        }
        else
        {
            mainModule.startColor = LevelRenkIkilileri[0].colorMain2;
        }
        for (int i = 0; i < UIImages.Length; i++)
        {
            UIImages[i].color = MainColor2;
        }
        for (int i = 0; i < UITTexts.Length; i++)
        {
            UITTexts[i].color = MainColor1;
        }
        BallMaterial.SetColor("_EmissionColor", BallColor);
        HighScoreText0.color = MainColor2;
        HighScoreText1.color = MainColor2;
        TapToPlayText.color = MainColor2;
        myTrail.startColor = BallMaterial.GetColor("_EmissionColor");
    }
    void FixedUpdate()
    {
        LevelSeeSlider.value = Player.transform.position.z;
        if (MainScript.Instance.isPlaying)
        {
            // NowLevel / 100 is integer division, so levels 0 to 99 gain 5 * 1 * 2.7 = 13.5 points
            // per second and levels 100 to 199 gain 27.
            Score += 5 * (1 + (NowLevel / 100)) * 2.7f * Time.deltaTime;
            ScoreText.text = ((int)Score).ToString();
        }
    }
    void CreateStar(int Level)
    {
        int StarCount;
        if (Level < 20)
        {
            // The integer Random.Range excludes its upper bound, so level 5 gives 4 to 7 stars.
            // Level 0 gives -1 or 0, and then the loop places none.
            StarCount = Random.Range(Level - 1, Level + 3);
        }
        else
        {
            StarCount = Random.Range(15, 25);
        }
        for (int i = 0; i < StarCount; i++)
        {
            // Stars are spaced backwards from the path end. With length 100, 4 stars and no
            // jitter, i = 0 gives 100 - 25 + 15 = 90 and i = 3 gives 15. The integer jitter is -3
            // to 2.
            float StarZ = LevelClonePathLenght - (LevelClonePathLenght / StarCount * (i + 1) + Random.Range(-3, 3)) + 15;
            float StarY = Random.Range(3, 5);
            Instantiate(StarGm, new Vector3(0, StarY, StarZ), Quaternion.identity);
        }
    }
    public void AddScore()
    {
        // Adds a random float between a tenth and a seventh of the current score; 700 gains 70 to
        // 100.
        Score += Random.Range(Score / 10, Score / 7);
    }
}
