/*
 * Static match settings read across scenes: pitch index, team sizes, level, mode, type and AI
 * difficulty.
 */
using UnityEngine;




public class GlobalData

{

  static public int PitchIdx = 2;

  static public int BlueTeamMember = 2;



  static public int RedTeamMember = 2;

  

  public static int level;



  public static GameMode gameMode;



  public static GameType gameType;



  public static AIType AIDifficult;



  /// <summary>
  /// Integer division, so each run of LEVELS_PER_CHAPTER levels maps to one chapter, starting at 0.
  /// </summary>
  public static int GetChapterFromLevel()
  
  {

    return level / StoryModeLevelWin_final.LEVELS_PER_CHAPTER;

  }

}
