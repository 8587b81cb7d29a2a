/*
 * One match of a cup bracket: the two team indices (-1 is the player) and their scores.
 */
using System;

[Serializable]
public class MatchInfo
{
    public int teamIdx1;
    public int teamIdx2;
    public int score1;
    public int score2;
}
