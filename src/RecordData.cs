/*
 * Keeps play records. The high score and play count are stored in PlayerPrefs, and a top-7 ranking
 * is stored one JSON line per entry in a file under persistentDataPath. On first launch the
 * ranking is seeded from a file bundled in the app; later launches read the saved file. Saving a
 * result adds it, sorts, cuts the list to 7, rewrites the file and rebuilds the UI rows.
 * lastRankScore holds the last entry's score and decides whether a new score may join.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 记录数据
/// </summary>
public class RecordData : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake, which other states use to reach this object.
    /// </summary>
    [HideInInspector]
    public static RecordData Instance;



    private int historyHighScore;//历史最高分
    public int HistoryHighScore
    {
        get
        {
            return historyHighScore;
        }
        set
        {
            historyHighScore = value;
        }
    }
    private int numbersGame;//游戏次数
    public int NumbersGame
    {
        get
        {
            return numbersGame;
        }
        set
        {
            numbersGame = value;
        }
    }


    public GameObject rankLine;//排行榜上榜条
    private int lastRankScore;//排行榜上最后一名分数
    private int currentScore;//游戏结束时游戏分数
    public bool isInputName;//是否输入名字了
    [HideInInspector]
    public Ctr ctr;


    void Awake()
    {
        Instance = this;
        // Loads the PlayerPrefs counters and then the ranking list when the object wakes.
        LoadData();
        StartIntoMenu();
    }
    void Start()
    {
    }
    /// <summary>
    /// 自动输入数据
    /// </summary>
    public void AutoInputRankInfo()
    {
        if (isInputName)
            return;
        GameOverSave("彩虹宝宝");
    }

    void StartIntoMenu()
    {
        // When the saved ranking file is missing, an empty one is created and the bundled list is
        // loaded in its place.
        FileInfo info = new FileInfo(Application.persistentDataPath + "/newRankjson.txt");
        if (!info.Exists)
        {
            // Creates the empty file and closes the writer it returns.
            info.CreateText().Close();
            // Reads the bundled file through a jar URL that points inside the application package.
            WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/oldRankjson.txt");
            // The request loads in the background; its bytes stay empty until it is done.
            while (!www.isDone)
            {
            }
            // Skips the first 3 bytes, decodes the rest as UTF-8 and splits on CRLF. Each piece is
            // parsed as one Score.
            string[] strs = Encoding.UTF8.GetString(www.bytes, 3, www.bytes.Length - 3).Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
            foreach (string item in strs)
            {
                scoreList.Add(JsonUtility.FromJson<Score>(item));
            }
        }
        else
        {
            StreamReader reader = new StreamReader(Application.persistentDataPath + "/newRankjson.txt");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                scoreList.Add(JsonUtility.FromJson<Score>(line));
            }
            // An empty file leaves lastRankScore at its default.
            if (scoreList.Count != 0)
            {
                lastRankScore = scoreList[scoreList.Count - 1].score;
            }


            reader.Close();
        }
    }
    /// <summary>
    /// 是否显示排行榜UI
    /// </summary>
    public void IsShowRankUI()
    {
        // The score text is parsed as a float and truncated, so "12.7" becomes 12.
        currentScore = (int)float.Parse(ctr.view.currentScore.text);
        // With fewer than 7 entries any score qualifies.
        if (scoreList.Count < 7)
        {
            ctr.view.ShowRainbowAddNameUI();
            return;
        }
        // A score equal to the last place also qualifies.
        if (currentScore >= lastRankScore)
        {
            ctr.view.ShowRainbowAddNameUI();
        }
    }




    /// <summary>
    /// 保存游戏结束数据
    /// </summary>
    /// <param name="name">名字</param>
    public void GameOverSave(string name)
    {
        scoreList.Add(new Score(name, currentScore));
        OnClickRank();
        // Rebuilds the rows so the new entry shows at once.
        LoadPrefab();
    }
    public void OnClickRank()
        {
        // The list is sorted before trimming, and the code treats the last element afterwards as
        // last place.
        scoreList.Sort();

        // The false argument overwrites the file instead of appending to it.
        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/newRankjson.txt", false, Encoding.UTF8);

        if (scoreList.Count > 7)
        {
            // Keeps the first 7: with 9 entries, RemoveRange(7, 2) drops the last two.
            scoreList.RemoveRange(7, scoreList.Count - 7);
        }
        for (int i = 0; i < scoreList.Count; i++)
        {
            sw.WriteLine(JsonUtility.ToJson(scoreList[i]));
        }
        // Refreshes the cutoff used by IsShowRankUI.
        lastRankScore = scoreList[scoreList.Count - 1].score;

        sw.Close();


    }



    private List<Score> scoreList = new List<Score>();
    /// <summary>
    /// 加载排行榜预制体
    /// </summary>
    public void LoadPrefab()
    {
        // Destroys the objects tagged Clone and then makes one row per entry from the rankLine
        // template.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Clone");
        foreach (GameObject item in gos)
        {
            Destroy(item);
        }
        for (int i = 0; i < scoreList.Count; i++)
        {
            GameObject go = Instantiate(rankLine.gameObject);
            go.gameObject.SetActive(true);
            // Passing false keeps the template's local layout under the list container.
            go.transform.SetParent(ctr.view.setInfo, false);
            go.transform.Find("Name").GetComponent<Text>().text = scoreList[i].name;
            // Scores are shown with an "m" suffix.
            go.transform.Find("Score").GetComponent<Text>().text = scoreList[i].score + "m";
        }
    }
    #region 记录数据
    /// <summary>
    /// 加载保存的数据
    /// </summary>
    void LoadData()
    {
        // Missing keys default to 0.
        HistoryHighScore = PlayerPrefs.GetInt("HistoryHighScore", 0);//获取原来的最高分记录，如果没有则为0
        NumbersGame = PlayerPrefs.GetInt("NumbersGame", 0);//获取原来的游戏次数记录，如果没有则为0

    }
    /// <summary>
    /// 保存数据
    /// </summary>
    /// <param name="num"></param>
    public void SaveData(int num)
    {
        // Keeps the larger of the stored best and this run's score, and counts one more game on
        // every call.
        if (num > HistoryHighScore)
        {
            HistoryHighScore = num;
        }
        NumbersGame += 1;//次数+1
        PlayerPrefs.SetInt("HistoryHighScore", HistoryHighScore);
        PlayerPrefs.SetInt("NumbersGame", NumbersGame);
    }

    #endregion
}
