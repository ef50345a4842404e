using System;

/// <summary>
/// 排行榜条目: one leaderboard entry, turned to and from JSON by its public fields; sorting puts
/// the highest score first.
/// </summary>
[Serializable]
public class Score : IComparable<Score>
{
    public string name;
    public int score;

    public Score(string name, int score)
    {
        this.name = name;
        this.score = score;
    }

    public int CompareTo(Score other)
    {
        return other.score.CompareTo(score);
    }
}
