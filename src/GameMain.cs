/*
 * Runs the tile board and the scoring for the game scene. When the ball lands, Rotate calls
 * GetNormal, GetScore, GetDiamond or GetDeath according to the tile's tag. Each of these adds
 * points, sends the total to GamePanel and moves tiles between NotDeathList, DeathList and the
 * single score tile d_score. A tile's tag, colour and child marker are changed together, so the
 * ball's trigger sees its new role. Update speeds up the ball's swing and starts the two Move
 * objects as the score grows.
 */
using QFramework.Example;
using System.Collections.Generic;
using UnityEngine;

public class GameMain : MonoBehaviour
{
    public int GameScore;

    /// <summary>
    /// Tiles that can still be picked as the next deadly or score tile; d_score is kept out of this
    /// list.
    /// </summary>
    public List<GameObject> NotDeathList;
    /// <summary>
    /// Deadly tiles: tagged death, recoloured, and given a deathPrefabs instance as child 1.
    /// </summary>
    public List<GameObject> DeathList;

    public GameObject deathPrefabs;
    public GameObject diamondPrefabs;
    /// <summary>
    /// The current score tile, tagged score or diamond.
    /// </summary>
    public GameObject d_score;
    public GameObject ghost1;
    public GameObject ghost0;

    // Start is called before the first frame update
    void Start()
    {
        // Opens GamePanel only when no object of that name exists yet.
        QFramework.UIKit.HideAllPanel();
        GameObject panel = GameObject.Find("GamePanel");
        if (panel == null)
        {
         
            QFramework.ResKit.Init();
            QFramework.UIKit.OpenPanel("GamePanel", QFramework.UILevel.Common);
        }
        else
        {
            Debug.Log("FIND NEXT");
        }
    }

    public int NowScore;
    // Update is called once per frame
    void Update()
    {
        // This check passes every frame once the score is past 30, and enabling an enabled Move
        // again changes nothing.
        if (GameScore>30)
        {
            ghost1.GetComponent<Move>().enabled = true;
            ghost0.GetComponent<Move>().enabled = true;
        }
        // The speed changes in steps of more than 30 points. Starting from NowScore 0, reaching 31
        // sets speed to 31 / 50 = 0.62 degrees per fixed step, and the next change needs more than
        // 61.
        if (GameScore- NowScore>30)
        {
            NowScore = GameScore;
            GameObject.Find("Ball").GetComponent<Rotate>().speed = GameScore / 50.0f;
        }
    }

    public int DeathNum = 1;

    /// <summary>
    /// Worth 10 points, and frees every deadly tile, whereas GetScore frees at most one.
    /// </summary>
    public void GetDiamond(GameObject touch)
    {
        GameScore += 10;
        GameObject.Find("GamePanel").GetComponent<GamePanel>().ChangeScore(GameScore);
        //返回原来的方块
        for (int i = 0; i < DeathList.Count; i++)
        {
            GameObject obj = DeathList[i];
            NotDeathList.Add(obj);
            obj.tag = "normal";

            obj.GetComponent<SpriteRenderer>().color = new Color(231/255.0f,226 / 255.0f, 207 / 255.0f);
            // Child 1 is the marker added when the tile became deadly. Child 0 stays, because
            // Rotate snaps the ball onto it.
            Destroy(obj.transform.GetChild(1).gameObject);
        }
        DeathList.Clear();

        //产生新的得分块
        NotDeathList.Add(d_score);
        // The old score tile goes back into the pool first, so GetRandom may pick any normal tile
        // except the one just touched.
        d_score.transform.GetComponent<SpriteRenderer>().color = new Color(231 / 255.0f, 226 / 255.0f, 207 / 255.0f);
        d_score.tag = "normal";
        if (d_score.transform.childCount > 1)
        {
            Destroy(d_score.transform.GetChild(1).gameObject);
        }
        d_score = NotDeathList[GetRandom(touch, NotDeathList)];
        d_score.tag = "score";
        d_score.transform.GetComponent<SpriteRenderer>().color = new Color(215 / 255.0f, 115 / 255.0f, 116 / 255.0f);
        // Random.Range(0, 10) returns 0 to 9 and only 9 passes, so a diamond appears 1 time in 10.
        if (Random.Range(0,10)>8)
        {
            d_score.tag = "diamond";
            GameObject.Instantiate(diamondPrefabs, d_score.transform);
        }
        // Removing the score tile from NotDeathList means GetNormal cannot make it deadly.
        NotDeathList.Remove(d_score);
    }


    public void GetScore(GameObject touch)
    {
        Debug.Log("GetScore");
        GameScore += 5;
        GameObject.Find("GamePanel").GetComponent<GamePanel>().ChangeScore(GameScore);
        //返回原来的方块
        if (DeathList.Count > 1)
        {
            // Frees one random deadly tile, but only while more than one exists; a single deadly
            // tile stays.
            int index = Random.Range(0, DeathList.Count);

            GameObject obj = DeathList[index];
            NotDeathList.Add(obj);
            DeathList.Remove(obj);
            obj.tag = "normal";

            obj.GetComponent<SpriteRenderer>().color = new Color(231 / 255.0f, 226 / 255.0f, 207 / 255.0f);
            Destroy(obj.transform.GetChild(1).gameObject);
        }

    
        //产生新的得分方块
        NotDeathList.Add(d_score);
        d_score.transform.GetComponent<SpriteRenderer>().color = new Color(231 / 255.0f, 226 / 255.0f, 207 / 255.0f);
        d_score.tag = "normal";
        if (d_score.transform.childCount > 1)
        {
            Destroy(d_score.transform.GetChild(1).gameObject);
        }

        d_score = NotDeathList[GetRandom(touch, NotDeathList)];
        d_score.tag = "score";
        d_score.transform.GetComponent<SpriteRenderer>().color = new Color(215 / 255.0f, 115 / 255.0f, 116 / 255.0f);
        if (Random.Range(0, 10) > 8)
        {
            d_score.tag = "diamond";
            GameObject.Instantiate(diamondPrefabs, d_score.transform);
        }
        NotDeathList.Remove(d_score);

    }

    /// <summary>
    /// Worth 1 point. Makes one random normal tile deadly; the touched tile is picked only if it is
    /// the last one in the pool.
    /// </summary>
    public void GetNormal(GameObject touch)
    {
        GameScore+=1;
        GameObject.Find("GamePanel").GetComponent<GamePanel>().ChangeScore(GameScore);
        Debug.Log("GetNoraml");
        DeathNum++;
        GameObject tile = NotDeathList[GetRandom(touch, NotDeathList)];
        DeathList.Add(tile);
        NotDeathList.Remove(tile);

        foreach (var item in DeathList)
        {
            // Only newly added tiles lack the death tag, so each tile gets its colour and marker
            // just once.
            if (item.tag!="death")
            {
                item.tag = "death";

                item.GetComponent<SpriteRenderer>().color = new Color(81 / 255.0f, 122 / 255.0f, 104 / 255.0f);
                GameObject.Instantiate(deathPrefabs, item.transform);
            }       
        }
    }

    public void GetDeath()
    {
        GamePanel panel = GameObject.Find("GamePanel").GetComponent<GamePanel>();
       // The best score is kept under the PlayerPrefs key Score. Lose gets this run and the best,
       // and these are equal on a new record or when no record existed.
       if(PlayerPrefs.HasKey("Score"))
        {
         
            if (PlayerPrefs.GetInt("Score") < GameScore)
            {
                PlayerPrefs.SetInt("Score", GameScore);
                panel.Lose(GameScore, GameScore);
            }
            else
            {
                panel.Lose(GameScore, PlayerPrefs.GetInt("Score"));
            }
           Debug.Log(GameScore+"          "+PlayerPrefs.GetInt("Score"));
        }
        else
        {
            PlayerPrefs.SetInt("Score", GameScore);
            panel.Lose(GameScore, GameScore);
        }
    }

    /// <summary>
    /// Returns an index into the list, drawing again until the entry is not the touched object. A
    /// one-entry list returns 0 even if that entry is the touched one. Draws go up to
    /// NotDeathList.Count, and every caller here passes NotDeathList.
    /// </summary>
    public int GetRandom(GameObject touch ,List<GameObject> lis)
    {
        if (lis.Count==1)
        {
            return 0;
        }

        int num = Random.Range(0, NotDeathList.Count);
        while (lis[num]==touch)
        {
            num = Random.Range(0, NotDeathList.Count);
        }
        return num;
    }
}
