/*
 * Gives a number to each event kind and, for each kind, the zero-based index of each of its
 * parameters. The EVENT_ kinds use codes 0 to 20, and EVENT_COUNT marks the end of that range.
 * Further kinds continue from 21 to 32, with one more at 99. Each kind's PARA constants start at 0
 * and leave no gaps, so a kind with n parameters uses indexes 0 to n-1. The class has no methods
 * and only supplies these numbers by name.
 */
using UnityEngine;
public class CinemaEventConstant {
    /// <summary>
    /// EVENT_TALK and the PARA constants after it share the value 0 but belong to separate spaces:
    /// the first is an event kind, and the others are positions within that kind.
    /// </summary>
    public const int EVENT_TALK = 0;

    public const int EVENT_TALK_PARA_NAME_HUMAN = 0;

    public const int EVENT_TALK_PARA_CONTENT_STRING = 1;

    public const int EVENT_ACTOR = 1;

    public const int EVENT_ACTOR_PARA_ID_SHORT = 0;

    public const int EVENT_ACTOR_PARA_ACTION_ACTION = 1;

    public const int EVENT_ACTOR_PARA_X_SHORT = 2;

    public const int EVENT_ACTOR_PARA_Y_SHORT = 3;

    /// <summary>
    /// IMAGE_ENTIRE takes seven parameters (0 to 6). IMAGE_MODULE below inserts DX, DY, WIDTH,
    /// HEIGHT, SX and SY after the id, so its anchor, translate, top and frames slots move to 7 to
    /// 10.
    /// </summary>
    public const int EVENT_IMAGE_ENTIRE = 2;

    public const int EVENT_IMAGE_ENTIRE_PARA_ID_IMAGE = 0;

    public const int EVENT_IMAGE_ENTIRE_PARA_X_SHORT = 1;

    public const int EVENT_IMAGE_ENTIRE_PARA_Y_SHORT = 2;

    public const int EVENT_IMAGE_ENTIRE_PARA_ANCHOR_ANCHOR = 3;

    public const int EVENT_IMAGE_ENTIRE_PARA_TRANSLATE_TRANSLATE = 4;

    public const int EVENT_IMAGE_ENTIRE_PARA_TOP_BOOLEAN = 5;

    public const int EVENT_IMAGE_ENTIRE_PARA_FRAMES_BYTE = 6;

    public const int EVENT_IMAGE_MODULE = 3;

    public const int EVENT_IMAGE_MODULE_PARA_ID_IMAGE = 0;

    public const int EVENT_IMAGE_MODULE_PARA_DX_SHORT = 1;

    public const int EVENT_IMAGE_MODULE_PARA_DY_SHORT = 2;

    public const int EVENT_IMAGE_MODULE_PARA_WIDTH_SHORT = 3;

    public const int EVENT_IMAGE_MODULE_PARA_HEIGHT_SHORT = 4;

    public const int EVENT_IMAGE_MODULE_PARA_SX_SHORT = 5;

    public const int EVENT_IMAGE_MODULE_PARA_SY_SHORT = 6;

    public const int EVENT_IMAGE_MODULE_PARA_ANCHOR_ANCHOR = 7;

    public const int EVENT_IMAGE_MODULE_PARA_TRANSLATE_TRANSLATE = 8;

    public const int EVENT_IMAGE_MODULE_PARA_TOP_BOOLEAN = 9;

    public const int EVENT_IMAGE_MODULE_PARA_FRAMES_BYTE = 10;

    public const int EVENT_TEXT_OBJECT = 4;

    public const int EVENT_TEXT_OBJECT_PARA_TEXT_STRING = 0;

    public const int EVENT_TEXT_OBJECT_PARA_COLOR_COLOR = 1;

    public const int EVENT_TEXT_OBJECT_PARA_X_SHORT = 2;

    public const int EVENT_TEXT_OBJECT_PARA_Y_SHORT = 3;

    /// <summary>
    /// The text-object positions are not declared in order: WIDTH is 4, ANCHOR 5 and W_F_W 6, so
    /// the full list is TEXT 0, COLOR 1, X 2, Y 3, WIDTH 4 and so on up to FRAMES 8. ANCHOR and
    /// W_F_W are static rather than const, so unlike their neighbours they can change at run time
    /// and cannot be case labels.
    /// </summary>
    public static int EVENT_TEXT_OBJECT_PARA_ANCHOR_ANCHOR = 5;

    public static int EVENT_TEXT_OBJECT_PARA_W_F_W_BOOLEAN = 6;

    public const int EVENT_TEXT_OBJECT_PARA_WIDTH_SHORT = 4;

    public const int EVENT_TEXT_OBJECT_PARA_TOP_BOOLEAN = 7;

    public const int EVENT_TEXT_OBJECT_PARA_FRAMES_BYTE = 8;

    public const int EVENT_EFFECT = 5;

    public const int EVENT_EFFECT_PARA_TYPE_BYTE = 0;

    public const int EVENT_EFFECT_PARA_FRAMES_BYTE = 1;

    public const int EVENT_EFFECT_PARA_TOP_BOOLEAN = 2;

    public const int EVENT_EFFECT_PARA_PAUSE_BOOLEAN = 3;

    public const int EVENT_RECT = 6;

    public const int EVENT_RECT_PARA_X_SHORT = 0;

    public const int EVENT_RECT_PARA_Y_SHORT = 1;

    public const int EVENT_RECT_PARA_WIDTH_SHORT = 2;

    public const int EVENT_RECT_PARA_HEIGHT_SHORT = 3;

    public const int EVENT_RECT_PARA_COLOR_COLOR = 4;

    public const int EVENT_RECT_PARA_FILL_BOOLEAN = 5;

    public const int EVENT_FADE = 7;

    public const int EVENT_FADE_PARA_TYPE_BYTE = 0;

    public const int EVENT_FADE_PARA_FRAMES_BYTE = 1;

    public const int EVENT_FADE_PARA_OPEN_BOOLEAN = 2;

    public const int EVENT_FADE_PARA_TOP_BOOLEAN = 3;

    public const int EVENT_FADE_PARA_PAUSE_BOOLEAN = 4;

    public const int EVENT_FLASH = 8;

    public const int EVENT_FLASH_PARA_FRAMES_BYTE = 0;

    public const int EVENT_VIBRATE = 9;

    public const int EVENT_VIBRATE_PARA_TIME_INT = 0;

    public const int EVENT_PLAY_MUSIC = 10;

    public const int EVENT_PLAY_MUSIC_PARA_ID_MUSIC = 0;

    public const int EVENT_PLAY_MUSIC_PARA_LOOP_BYTE = 1;

    public const int EVENT_STOP_MUSIC = 11;

    public const int EVENT_STOP_MUSIC_PARA_ID_MUSIC = 0;

    public const int EVENT_STOP_MUSIC_PARA_ALL_BOOLEAN = 1;

    public const int EVENT_PLAY_SOUND = 12;

    public const int EVENT_PLAY_SOUND_PARA_ID_SOUND = 0;

    public const int EVENT_PLAY_SOUND_PARA_LOOP_BYTE = 1;

    public const int EVENT_STOP_SOUND = 13;

    public const int EVENT_STOP_SOUND_PARA_ID_SOUND = 0;

    public const int EVENT_STOP_SOUND_PARA_ALL_BOOLEAN = 1;

    public const int EVENT_FOCUS_POS = 14;

    public const int EVENT_FOCUS_POS_PARA_X_SHORT = 0;

    public const int EVENT_FOCUS_POS_PARA_Y_SHORT = 1;

    public const int EVENT_FOCUS_POS_PARA_IMMEDIATE_BOOLEAN = 2;

    public const int EVENT_FOCUS_POS_PARA_SPEED_SHORT = 3;

    public const int EVENT_WAIT_KEY = 15;

    public const int EVENT_WAIT_KEY_PARA_KEY_KEY = 0;

    public const int EVENT_TIME_PAUSE = 16;

    public const int EVENT_TIME_PAUSE_PARA_PAUSE_BOOLEAN = 0;

    public const int EVENT_END_CINEMA = 17;

    public const int EVENT_END_CINEMA_PARA_KEEP_BOOLEAN = 0;

    public const int EVENT_GOTO_SCENE = 18;

    public const int EVENT_GOTO_SCENE_PARA_SCENE_SCENE = 0;

    /// <summary>
    /// EVENT_GOTO_CINEMA is static rather than const. The parameter index on the next line has no
    /// initializer, so it holds the default 0, the same first-parameter index every other kind
    /// uses.
    /// </summary>
    public static int EVENT_GOTO_CINEMA = 19;

    public static int EVENT_GOTO_CINEMA_PARA_CINEMA_CINEMA;

    public const int EVENT_GOTO_UI = 20;

    public const int EVENT_GOTO_UI_PARA_UI_UI = 0;

    /// <summary>
    /// EVENT_COUNT is 21, the number of EVENT_ kinds 0 to 20, and it equals the TALK code below. A
    /// check such as code &lt; EVENT_COUNT therefore accepts every EVENT_ kind and excludes TALK
    /// and all later codes.
    /// </summary>
    public static int EVENT_COUNT = 21;


    /// <summary>
    /// TALK keeps EVENT_TALK's name and content positions at 0 and 1 and adds SHOWID at 2.
    /// </summary>
    public const int TALK = 21;

    public const int TALK_PARA_NAME_HUMAN = 0;

    public const int TALK_PARA_CONTENT_STRING = 1;

    public const int TALK_PARA_SHOWID_INT = 2;


	public const int JSON_TALK = 22;
	
	public const int JSON_TALK_PARA_TEXTID_INT=0;
	
	public const int JSON_TALK_PARA_ID_INT=1;

    public const int TOSCENE = 23;

    public const int TOSCENE_PARA_SCENEID_BYTE = 0;

    public const int WAIT = 24;

    public const int WAIT_PARA_KEYID_INT = 0;

    /// <summary>
    /// GameTeach sits at 99, apart from the run of codes 21 to 32, and has no parameter positions
    /// here.
    /// </summary>
    public const int GameTeach = 99;

    /// <summary>
    /// PUTTOWER through WAITKEY_SHOWSECONDWORLD (25 to 32) declare no PARA constants in this class.
    /// </summary>
    public const int PUTTOWER = 25;
    public const int HH = 26;
    public const int MOVEVIEW = 27;
	public const int ENABLE_OTHERHERO = 28;
	public const int HIDE_LONGZI=29;
	public const int SHOW_ALLHERO=30;
	public const int ROLE_LEAVE = 31;

    public const int WAITKEY_SHOWSECONDWORLD = 32;

}
