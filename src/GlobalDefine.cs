/*
 * Game-wide constants: the 800x480 reference screen, pitch size, catalogue counts, effect names,
 * match type labels and video ad reward amounts. init derives a per-axis screen scale against the
 * reference, once, and GetScaleRect uses it to stretch rectangles to the real screen.
 */
using UnityEngine;




public class GlobalDefine

{

  public const float STANDARD_SCREEN_WIDTH = 800f;

  public const float STANDARD_SCREEN_HEIGHT = 480f;



  /// <summary>
  /// 800 / 480 ≈ 1.667.
  /// </summary>
  public const float STANDARD_SCREEN_ASPECT = STANDARD_SCREEN_WIDTH/ STANDARD_SCREEN_HEIGHT;



  /// <summary>
  /// Both stay 1 until init runs; after that, MinScale is the smaller axis scale and MaxScale the
  /// larger.
  /// </summary>
  public static float MaxScale = 1f;

  public static float MinScale = 1f;



  public const float Pitch_Length = 95.0f;

  public const float Pitch_Width = 50.0f;

  public const float HalfDoorWidth = 18f;



   

  public const int TOTAL_CARS = 8;

  public const int TOTAL_WHEELS = 6;

  public const int TOTAL_VENTS = 6;

  public const int TOTAL_ORNAMENT = 10;

  public const int TOTAL_FIRES = 10;

  public const int TOTAL_WEAPONS = 10;

  public const int TOTAL_ACHIEVEMENTS = 21;

  public const int TOTAL_PLAYERLV = 25;

  public const int TOTAL_BOOST = 6;

  public const int TOTAL_LEVELS = 50;

  public const int TOTAL_CHAPTERS = 10;



  public static Vector2 screenScale;



  public const string EXPLOSION_PATICLE_NAME = "baoza";

  public const string BALL_EXPLOSION = "yanchen";



  public const string WEAPON_COLLECT_EFFECT = "WeaponEffect";

  public const string FUEL_COLLECT_EFFECT = "FuelEffect";



  public const string HIT_BALL = "zhuangqiutexiao";



  static bool isInit = false;



  public static string[] typeName = new string[]{"Regular Match", "Fast Shooting Match", "Battle Royale Match"};


  public const int VIDEO_ADS_REWARD_COIN_NUM = 200;

  public const int VIDEO_ADS_REWARD_GEM_NUM = 2;

  public const int VIDEO_ADS_REWARD_SPIN_NUM = 1;

  public const int VIDEO_ADS_REWARD_DOUBLE_NUM = 2;

  public enum VideoAdsRewardType

  {

    Coin=0,

    Gem=1,

    Spin=2,

    Double=3,
	  Buff=4
  }

  /// <summary>
  /// Example: a 1280x720 screen gives x 1.6 and y 1.5, so MinScale 1.5 and MaxScale 1.6. The isInit
  /// guard means later resolution changes are not picked up.
  /// </summary>
  public static void init()
  
  {

    if (!isInit)
    
    {

       screenScale.x = Screen.width / STANDARD_SCREEN_WIDTH;

      screenScale.y = Screen.height / STANDARD_SCREEN_HEIGHT;



      if (screenScale.x < screenScale.y)
      
      {

         MinScale = screenScale.x;

         MaxScale = screenScale.y;

      }
      
      else
      
      {

         MinScale = screenScale.y;

         MaxScale = screenScale.x;

      }



      isInit = true;

    }

  }

  

  /// <summary>
  /// Scales each axis separately, so the aspect ratio is not kept. Example at 1280x720: Rect(100,
  /// 50, 200, 40) becomes (160, 75, 320, 60).
  /// </summary>
  public static Rect GetScaleRect(Rect rect)
  
  {

    init();

    

    rect.x *= screenScale.x;

    rect.width *= screenScale.x;



    rect.y *= screenScale.y;

    rect.height *= screenScale.y;



    return rect;

  }

  

  /// <summary>
  /// True only for a screen of exactly 320 by 240.
  /// </summary>
  public static bool IsGalaxyY()
  
  {

    if(Screen.width == 320 && Screen.height == 240)
    
    {

      return true;

    }

    

    return false;

  }

}
