/// <summary>
/// A leaderboard entry pairing a user name with its score; GetHighScoreCallBack matches entries by
/// userName.
/// </summary>
public class userData
{
  public string userName;
  public int score;
  public userData(string userName, int score)
  {
    this.userName = userName;
    this.score = score;
  }
}
