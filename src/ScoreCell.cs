/*
 * Fills one score row: the given number, the entry's user name, and its score after a fixed height
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCell : MonoBehaviour 
{
    public Text nameText;
    public Text scoreText;

    public Text highText;
    
    public void SetModel(userData model, int number)
    {
        highText.text = number.ToString();
        nameText.text = model.userName;
        scoreText.text = "高度：" + model.score.ToString();
    }
}
