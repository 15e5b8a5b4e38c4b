/*
 * Gathers the game's shared constants in one MonoBehaviour: tag names, stored-key names, number
 * formats, counts, camera sizes, layer indices, scores and a language check. Every member is
 * static or const, so callers reach them through the class name without needing an instance on a
 * GameObject. Only IsEnglishLanguage runs code, and it reads the device language from Unity's
 * Application class.
 */
using UnityEngine;

public class Define : MonoBehaviour
{
    /// <summary>
    /// Tag name strings, grouped with the object-material tags below. Any value changed here must
    /// still equal a tag defined in the project for tag comparisons to match, case included.
    /// </summary>
    public const string TAG_GOAL_CHECK = "GoalCheck";
    public const string TAG_STOCK_PACK = "StockPack";
    public const string TAG_FIELD = "Field";
    public const string TAG_SLOWDOWN_CHECK = "SlowdownCheck";
    public const string TAG_TARGET_PACK = "TargetPack";
    public const string TAG_FIELD_WALL = "FieldWall";
    public const string TAG_BUMPER = "Bumper";
    public const string TAG_MY_PACK = "MyPack";
    public const string TAG_WARP_ZONE = "WarpZone";
    public const string TAG_TUNNEL_CHECK = "TunnelCheck";
    public const string TAG_JUMP = "Jump";
    public const string TAG_START_TEXT = "StartText";

    public const string TAG_OBJ_NORMAL = "NormalObj";
    public const string TAG_OBJ_PLASTIC = "PlasticObj";
    public const string TAG_OBJ_WOODEN = "WoodenObj";
    public const string TAG_OBJ_METAL = "MetalObj";
    public const string TAG_OBJ_HEAVY = "HeavyObj";
    public const string TAG_OBJ_LIGHT = "LightObj";

    /// <summary>
    /// Each key's value repeats its constant name, so changing a value points reads and writes at a
    /// different key.
    /// </summary>
    public const string SINGLE_MODE_FLG = "SINGLE_MODE_FLG";
    public const string SAVE_REVIEW_FLG = "SAVE_REVIEW_FLG";
    public const string SAVE_REVIEW_COUNT = "SAVE_REVIEW_COUNT";


    /// <summary>
    /// Composite format strings where each 0 is a required digit, so 7 gives "7", "07", "007" and
    /// "0007" in turn. Longer numbers are never cut off: 12345 stays "12345" under FORMAT_ZERO_2.
    /// "{0:0}" also rounds fractions, so 2.6 gives "3".
    /// </summary>
    public static readonly string FORMAT_ZERO_1 = "{0:0}";
    public static readonly string FORMAT_ZERO_2 = "{0:00}";
    public static readonly string FORMAT_ZERO_3 = "{0:000}";
    public static readonly string FORMAT_ZERO_4 = "{0:0000}";
    /// <summary>
    /// Unlike its neighbours this field is neither const nor readonly, so any code can reassign it
    /// at run time.
    /// </summary>
    public static string SAVE_CHALLENGE_REVIEW_COUNT = "SAVE_CHALLENGE_REVIEW_COUNT";


    public static readonly int AREA_NUM = 3;
    public static readonly int STAGE_NUM = 30;

    public static readonly int NEXT_OPEN_NEED_STAR = 60;

    public static readonly float CAMERA_DEF_SIZE = 60f;
    public static readonly float CAMERA_MAX_SIZE = 5f;
    public static readonly float CAMERA_MIN_SIZE = 2.5f;

    /// <summary>
    /// Layer indices must lie in Unity's 0 to 31 range. A physics or camera mask for one is built
    /// as 1 &lt;&lt; index, for example 1 &lt;&lt; 12 = 4096 for LAYER_MY_PACK.
    /// </summary>
    public static readonly int LAYER_OBJECT = 11;
    public static readonly int LAYER_MY_PACK = 12;
    public static readonly int LAYER_TARGET_PACK = 13;
    public static readonly int LAYER_NONINTERVENTION = 14;
    public static readonly int LAYER_BUMPER = 15;
    public static readonly int LAYER_STOCK_PACK = 16;
    public static readonly int LAYER_FIELD_MILLER = 17;
    public static readonly int LAYER_FIELD = 18;

    public const float BGM_VOLUME = 0.5f;

    public const string SELECT_NORMAL_FLG = "SELECT_NORMAL_FLG";

    /// <summary>
    /// Plain mutable static, starting at 0 on each launch until some code assigns it.
    /// </summary>
    public static int REVIEW_VERSION_NO = 0;

    public const int POINT_STAGE_CLEAR = 10;
    public const int POINT_MOVIE_AD = 100;
    public const string MOVIE_AD_FLG = "MOVIE_AD_FLG";
    public const string MOVIE_AD_SAVE_TIME = "MOVIE_AD_SAVE_TIME";
    public const double MOVIE_TIME_SPAN = 300;
    public const string AREA_CLEAR_NUM = "AREA_CLEAR_NUM";


    public static string TEXTURE_ENGLISH_NAME = "_english";


    /// <summary>
    /// Key names for saved per-eraser and per-object physics state, followed by turn, count and
    /// score keys.
    /// </summary>
    public const string SAVE_ERASER_POSITION = "SAVE_ERASER_POSITION";
    public const string SAVE_ERASER_ROTATION = "SAVE_ERASER_ROTATION";
    public const string SAVE_ERASER_VELOCITY = "SAVE_ERASER_VELOCITY";
    public const string SAVE_ERASER_ANGULARVELOCITY = "SAVE_ERASER_ANGULARVELOCITY";
    public const string SAVE_ERASER_STATE = "SAVE_ERASER_STATE";
    public const string SAVE_ERASER_TYPE = "SAVE_ERASER_TYPE";
    public const string SAVE_ERASER_STOCK = "SAVE_ERASER_STOCK";
    public const string SAVE_ERASER_MOVEFLG = "SAVE_ERASER_MOVEFLG";
    public const string SAVE_ERASER_DROPFLG = "SAVE_ERASER_DROPFLG";
    public const string SAVE_ALLERASER_STOPFLG = "SAVE_ALLERASER_STOPFLG";
    public const string SAVE_ALLERASER_DROPFLG = "SAVE_ALLERASER_DROPFLG";
    public const string SAVE_STATUS_SPEED = "SAVE_STATUS_SPEED";
    public const string SAVE_STATUS_ROT = "SAVE_STATUS_ROT";
    public const string SAVE_ERASER_COLOR_TYPE= "SAVE_ERASER_COLOR_TYPE";

    public const string SAVE_OBJECT_POSITION = "SAVE_OBJECT_POSITION";
    public const string SAVE_OBJECT_ROTATION = "SAVE_OBJECT_ROTATION";
    public const string SAVE_OBJECT_VELOCITY = "SAVE_OBJECT_VELOCITY";
    public const string SAVE_OBJECT_ANGULARVELOCITY = "SAVE_OBJECT_ANGULARVELOCITY";
    public const string SAVE_OBJECT_TYPE = "SAVE_OBJECT_TYPE";

    public const string SAVE_PLAYER_TURN = "SAVE_PLAYER_TURN";
    public const string SAVE_ENEMY_MOVEFLG = "SAVE_ENEMY_MOVEFLG";
    public const string SAVE_START_FLG = "SAVE_START_FLG";

    public const string SAVE_TURN_TIMECOUNT = "SAVE_TURN_TIMECOUNT";

    public const string SAVE_OBJECT_NUM = "SAVE_OBJECT_NUM";

    public const string SAVE_STAGE_POINT = "SAVE_STAGE_POINT";

    public const string CONTINUE_FLG = "CONTINUE_FLG";

    /// <summary>
    /// Every system language except Japanese counts as English. The SystemLanguage enum becomes its
    /// member name, so Japanese yields "Japanese" and returns false, while English, French or
    /// Unknown all return true.
    /// </summary>
    public static bool IsEnglishLanguage()
    {
        string language = Application.systemLanguage.ToString();

        return "Japanese" != language;
    }
}
