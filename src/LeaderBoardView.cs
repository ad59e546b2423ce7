/*
 * Builds the on-screen leaderboard. On start it runs the manager's paged fetch, and for each page
 * it receives it creates one Cell per entry under this transform. Ranks are numbered from the page
 * offset in PlayerPrefs, and the player's own texts are filled when a name matches the saved
 * userName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardView : MonoBehaviour
{
    public GameObject Cell = null;
    public GameObject Loading = null;

    public Text ownName;
    public Text ownHigh;
    public Text ownScore;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LeaderBoardManager.GetHighScore(GetHighScoreCallBack));
    }

    public void GetHighScoreCallBack(List<userData> lu) {
        Loading.SetActive(true);
        // score_a holds the page index, so on page 1 high starts at 100 and that page's first
        // entry becomes rank 101.
        int high = PlayerPrefs.GetInt("score_a") * 100; 
        foreach (userData u in lu) {
            high += 1;
            GameObject obj = Instantiate(Cell, transform);
            ScoreCell sc = obj.GetComponent<ScoreCell>();
            sc.SetModel(u,high);
            if (u.userName == PlayerPrefs.GetString("userName"))
            {
                ownName.text = PlayerPrefs.GetString("userName");
                ownHigh.text = high.ToString();
                ownScore.text = u.score.ToString();
            }
            // Loading is hidden after the first entry; an empty page leaves it shown.
            Loading.SetActive(false);
        }
    }
}
