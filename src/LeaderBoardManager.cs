/*
 * Talks to a web leaderboard service through coroutines that the caller must run with
 * StartCoroutine. GetHighScore asks for the board in pages of a hundred ranks and parses each JSON
 * reply with LitJson. It hands each page's entries to the callback and records the page index in
 * PlayerPrefs under score_a, so the receiver can number the ranks. CreateNewHighScore sends a name
 * and score to the add path using the private key. Failures are only logged, and neither method
 * retries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;

public class LeaderBoardManager : MonoBehaviour
{
    const string PUBLIC_KEY = "YOUR_PUBLIC_KEY";
    const string PRIVATE_KEY = "YOUR_PRIVATE_KEY";
    const string WEB_URL = "http://dreamlo.com/lb/";

    /// <summary>
    /// 获取记分表
    /// </summary>
    /// <param name="callBack">回调函数</param>
    public static IEnumerator GetHighScore(UnityEngine.Events.UnityAction<List<userData>> callBack)
    {
        //临时用来获取从第几名到第几名
        for (int index = 0; index < 10; index++)
        {
            // Each page gets a fresh list, so each callback receives that page's entries alone.
            List<userData> ldTemp = new List<userData>();
            // Stored before the request because the callback reads score_a to offset its rank
            // numbers, and the callback runs within this same iteration.
            PlayerPrefs.SetInt("score_a", index);
            using UnityWebRequest www = UnityWebRequest.Get(WEB_URL + PUBLIC_KEY + "/json/" + (index * 100) + "/" + ((index + 1) * 100));
            yield return www.SendWebRequest();
            // A failed page is logged and skipped, and the loop still goes on to the next page.
            if (www.isHttpError || www.isNetworkError)
            {
                Debug.LogError(www.error);
            }
            else
            {
                JsonData board = JsonMapper.ToObject(www.downloadHandler.text)["dreamlo"]["leaderboard"];
                // An answer with no entries ends the pages; the first page still hands on the empty list.
                if (board == null)
                {
                    if (index == 0) callBack(ldTemp);
                    yield break;
                }
                JsonData jd = board["entry"];
                // The entry node may be an array of several scores or a single object, so both
                // shapes are turned into list items.
                if (jd.IsArray)
                {
                    for (int i = 0; i < jd.Count; i++)
                    {
                        // int.Parse throws if a score is not an integer, which ends the coroutine.
                        ldTemp.Add(new userData(jd[i]["name"].ToString(), int.Parse(jd[i]["score"].ToString())));
                    }
                }
                else
                {
                    ldTemp.Add(new userData(jd["name"].ToString(), int.Parse(jd["score"].ToString())));
                }
                callBack(ldTemp);
            }
        }
    }

    /// <summary>
    /// The user name is URL-escaped so that spaces or slashes in it cannot break the path segments.
    /// </summary>
    public static IEnumerator CreateNewHighScore(string userName, int score)
    {
        using UnityWebRequest www = new UnityWebRequest(WEB_URL + PRIVATE_KEY + "/add/" + UnityWebRequest.EscapeURL(userName) + "/" + score);
        yield return www.SendWebRequest();
        if (www.isHttpError || www.isNetworkError)
        {
            Debug.LogError(www.error);
        }
        else {
            Debug.Log("添加成功！");
        }
    }
}
