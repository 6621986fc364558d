/*
 * Central constants used across the game. It holds scene and module names, map item keys, audio
 * clip names passed to AudioManager.PlaySoundEffect, and product ids. It also has a few helpers
 * that pick a random voice line or show a completion mark. The one piece of mutable state is a
 * private call counter that GetRandomSoundLevel34 uses to throttle voice lines.
 */
using System;

public class C
{
    /// <summary>
    /// Scene names are const, so each caller's compiled code carries its own copy of the value;
    /// changing one requires rebuilding every assembly that uses it. BANNER_SCENE_NAME is compared
    /// with SceneManager.GetActiveScene().name by the back-to-map popup.
    /// </summary>
    public const string LAUNCH_SCENE_NAME = "Launch";
    public const string HOME_SCENE_NAME = "Home";
    public const string COMIC_1_SCENE_NAME = "Comic1";
    public const string COMIC_2_SCENE_NAME = "Comic2";

	public const string MAP_SCENE_NAME = "Map";

	/// <summary>
	/// The Module1 to Module6 scene names are listed out of numeric order; the trailing number in
	/// each name is its only link to the module.
	/// </summary>
	public const string FOOTBALL_SCENE_NAME = "Module1";
	public const string TREATMENT_SCENE_NAME = "Module2";
    public const string BANNER_SCENE_NAME = "Module3";

	public const string MAKEUP_SCENE_NAME = "Module4";
	public const string DRESSUP_SCENE_NAME = "Module5";

	public const string MATCH_SCENE_NAME = "Module6";
	public const string COMIC_3_SCENE_NAME = "Comic3";

	/// <summary>
	/// Module name strings; values are fixed text and are not built from the scene names above.
	/// </summary>
	public const string MODULE_NAME_STUDIO = "dailycare1.0_studio";
	public const string MODULE_NAME_HOME = "dailycare1.0_home";
	public const string MODULE_CORE_STORY_COMIC = "dailycare1.0_core_story_comic";
	public const string MODULE_NAME_MAP = "dailycare1.0_map";
	public const string MODULE_GUITAR_CLEAN = "dailycare1.0_minigame_soccergame";
	public const string MODULE_MUSIC_GAME = "dailycare1.0_noncore_treatment";
    public const string MODULE_TATTOO_DIY = "dailycare1.0_core_design_banner";

	public const string MODULE_NAME_MAKEUP = "dailycare1.0_core_dress up";
	public const string MODULE_NAME_DRESSUP = "dailycare1.0_noncore_preround_setup";

	public const string MODULE_NAME_STAGEDECOR = "dailycare1.0_noncore_cheer";

	/// <summary>
	/// Map item keys. The "banner" value is the same text as the tag the back-to-map popup searches
	/// for, but that popup uses its own literal rather than this constant.
	/// </summary>
	public const string C_MAP_ITEM_NAME_HOME = "home";
	public const string C_MAP_ITEM_NAME_FOOTBALL = "football";
	public const string C_MAP_ITEM_NAME_TREATMENT = "treatment";
	public const string C_MAP_ITEM_NAME_BANNER = "banner";
	public const string C_MAP_ITEM_NAME_MAKEUP = "makeup";
	public const string C_MAP_ITEM_NAME_DRESSUP = "dressup";
	public const string C_MAP_ITEM_NAME_MATCH = "match";
	public const string C_MAP_ITEM_NAME_MAP = "map";

	/// <summary>
	/// A const, so changing it means rebuilding every caller, like the other constants.
	/// </summary>
	public const string PRIVACY_URL = "http://www.dorlavik.example/privacy/";


	/// <summary>
	/// Divisor for GetRandomSoundLevel34: a voice line is returned on every 10th call.
	/// </summary>
	public const int INTERVAL_COUNT = 10;

	/// <summary>
	/// Holds the same eight strings as the AUDIO_LEVEL34_* constants below, but in a different
	/// order. The random helpers index into this array, so adding or removing entries changes the
	/// odds.
	/// </summary>
	public static string[] AUDIO_LEVEL34 = new string[]{
		"6 - lv.3.4/Amazing",
		"6 - lv.3.4/Cool",
		"6 - lv.3.4/Fantastic",
		"6 - lv.3.4/Great",
		"6 - lv.3.4/I love it",
		"6 - lv.3.4/Try more",
		"6 - lv.3.4/Super Cool",
		"6 - lv.3.4/Perfect2"
	};

	/// <summary>
	/// Entries are in the order keyboard, drum, bass, guitar, matching SHORT_INSTRUMENT_SOUNDS, so
	/// one index picks the same instrument in both arrays.
	/// </summary>
	public static string[] LONG_INSTRUMENT_SOUNDS = new string[]{
		"SFX/Instruments/keyboardLong",
		"SFX/Instruments/drumLong",
		"SFX/Instruments/bassLong",
		"SFX/Instruments/guitarLong"
	};

	/// <summary>
	/// The same order as the long array; the values repeat the AUDIO_INSTRUMENT_*_SHORT constants.
	/// </summary>
	public static string[] SHORT_INSTRUMENT_SOUNDS = new string[]{
		"SFX/Instruments/keyboardShort",
		"SFX/Instruments/drumShort",
		"SFX/Instruments/bassShort",
		"SFX/Instruments/guitarShort"
	};

	/// <summary>
	/// Shared by every caller of GetRandomSoundLevel34 for the whole run, and never reset.
	/// </summary>
	static int m_CalledCount = 0;
	/// <summary>
	/// Throttled random voice line: most calls return string.Empty, which callers must treat as
	/// "play nothing".
	/// </summary>
	public static string GetRandomSoundLevel34()
	{
		m_CalledCount ++;
		// Example: calls 1 to 9 return empty, call 10 returns a line, calls 11 to 19 return empty,
		// call 20 returns a line, and so on.
		if (m_CalledCount % C.INTERVAL_COUNT == 0)
		{
			// Random.Range with int arguments excludes 100, giving 0 to 99. Taken mod 8, indices 0
			// to 3 come up 13 times each and 4 to 7 come up 12 times each.
			int index = UnityEngine.Random.Range(0, 100);
			return C.AUDIO_LEVEL34[index % C.AUDIO_LEVEL34.Length];
		}
		return string.Empty;
	}

	/// <summary>
	/// Same pick as above but with no throttling, so every call returns a line.
	/// </summary>
	public static string GetRandomSound()
	{
		int index = UnityEngine.Random.Range(0, 100);
		return C.AUDIO_LEVEL34[index % C.AUDIO_LEVEL34.Length];
	}

	/// <summary>
	/// AUDIO_TUNNING and AUDIO_PLAY_SLIBE hold identical strings, also found in AUDIO_TUNNING_1 to
	/// 4.
	/// </summary>
	public static string[] AUDIO_TUNNING = new string[]{
		"SFX/TunningTest/1",
		"SFX/TunningTest/2",
		"SFX/TunningTest/3",
		"SFX/TunningTest/4"
	};

	public static string[] AUDIO_PLAY_SLIBE = new string[]{
		"SFX/TunningTest/1",
		"SFX/TunningTest/2",
		"SFX/TunningTest/3",
		"SFX/TunningTest/4"
	};

	/// <summary>
	/// Turns on the given mark and plays the completion sound. A null image throws when its
	/// gameObject is read, before any sound plays.
	/// </summary>
	public static void ShowOKMark(UnityEngine.UI.Image ok)
	{
		ok.gameObject.SetActive(true);
		AudioManager.Instance.PlaySoundEffect(C.AUDIO_SFX_COMPLETE_MARK);
	}
    #region AUDIOS

    /// <summary>
    /// Plays on each yes/no/close click in the popup controllers.
    /// </summary>
    public const string AUDIO_BUTTON_COMMON = "anniu_katong5"; //common 按鈕聲音
	public const string AUDIO_KACHA = "button_camera"; // 快门声音
	public const string AUDIO_HOME_TITLE = "title";     // home 标题声音

	//--------------------------	Comic 1 ------------------------------------
	public const string AUDIO_COMIC1_PAGE1_INDEX1 = "1 - comic 1/Page 1/1 - comic 1 - J1";
	public const string AUDIO_COMIC1_PAGE1_INDEX2 = "1 - comic 1/Page 1/2 - comic 1 - J2";
	public const string AUDIO_COMIC1_PAGE1_INDEX3 = "1 - comic 1/Page 1/3 - comic 1 - A1";
	public const string AUDIO_COMIC1_PAGE1_INDEX4 = "1 - comic 1/Page 1/4 - comic 1 - D1";
	public const string AUDIO_COMIC1_PAGE1_INDEX5 = "1 - comic 1/Page 1/5 - comic 1 - J3";
	public const string AUDIO_COMIC1_PAGE1_INDEX6 = "1 - comic 1/Page 1/6 - comic 1 - nicki 1";
	/// <summary>
	/// Page-two comic entries sit in the comic folder root; page-one entries are in a Page 1
	/// subfolder.
	/// </summary>
	public const string AUDIO_COMIC1_PAGE2_INDEX1 = "1 - comic 1/1 - comic 1 - J4";
	public const string AUDIO_COMIC1_PAGE2_INDEX2 = "1 - comic 1/2 - comic 1 - nicki 2";
	public const string AUDIO_COMIC1_PAGE2_INDEX3 = "1 - comic 1/3 - comic 1 - nicki 3";


	//--------------------------	Comic 2 ------------------------------------
	public const string AUDIO_COMIC2_PAGE1_INDEX1 = "2 - comic 2/1 - comic2 - J1";
	/// <summary>
	/// The values share a folder prefix and differ only by index and the suffix after it.
	/// </summary>
	public const string AUDIO_COMIC2_PAGE1_INDEX2 = "2 - comic 2/2 - comic2 - D1";
	public const string AUDIO_COMIC2_PAGE1_INDEX3 = "2 - comic 2/3 - comic2 - A1";

	//--------------------------	Story ------------------------------------
	
	public const string AUDIO_COMIC1_S1_1 = "0 - story/story - comic 1-1";
	/// <summary>
	/// The story constants below all use the shared story folder prefix.
	/// </summary>
	public const string AUDIO_COMIC1_S1_2 = "0 - story/story - comic 1-2(J)";
	public const string AUDIO_COMIC1_S1_3 = "0 - story/story - comic 1-3(A)";
	public const string AUDIO_COMIC1_S1_4 = "0 - story/story - comic 1-4";


	//--------------------------	Story Lv 6 ------------------------------------
	public const string AUDIO_STORY_LV6_1 = "0 - story/story - lv.6-1";
	/// <summary>
	/// Spelling differs between entries (lv.6 and lv6), so each value must be copied as written,
	/// not rebuilt from a pattern.
	/// </summary>
	public const string AUDIO_STORY_LV6_2 = "0 - story/story - lv6-2(A)";
	public const string AUDIO_STORY_LV6_3 = "0 - story/story - lv6-3(D)";
	public const string AUDIO_STORY_LV6_4 = "0 - story/story - lv6-4(J)";
	public const string AUDIO_STORY_LV6_5 = "0 - story/story - lv.6-5";
	//--------------------------	Map ------------------------------------
	public const string AUDIO_MAP_LV1 = "map/map - soccer practice";
	/// <summary>
	/// Six map clip entries, one for each of LV1 to LV6.
	/// </summary>
	public const string AUDIO_MAP_LV2 = "map/map - Emergency Treatment"; //Emergency Treatment
	public const string AUDIO_MAP_LV3 = "map/map - Banner Design"; // Banner Design
	public const string AUDIO_MAP_LV4 = "map/map - Cheering Dress Up";
	public const string AUDIO_MAP_LV5 = "map/map - Pre-round Setup";
	public const string AUDIO_MAP_LV6 = "map/map - Game Time";
	//--------------------------	Lv 1 ------------------------------------
	public const string AUDIO_LEVEL1_1 = "0 - story/story - lv.1-1";
	
	/// <summary>
	/// Three entries that differ only by the trailing number.
	/// </summary>
	public const string AUDIO_LEVELCOUNT1_1 = "football/1";
	public const string AUDIO_LEVELCOUNT1_2 = "football/2";
	public const string AUDIO_LEVELCOUNT1_3 = "football/3";

	//--------------------------	Lv 2 ------------------------------------

	public const string AUDIO_LEVEL1_CLEAN_DIRY = "4 - lv.1/Clean up the dirt first";
	/// <summary>
	/// The LEVEL1_ and MUSIC_GAME_ constants here all share one folder.
	/// </summary>
	public const string AUDIO_LEVEL1_ADD_SPRINKLE = "4 - lv.1/Add a little sprinkle twinkle on it";
	public const string AUDIO_MUSIC_GAME_MISS = "4 - lv.1/Come on, you can do that";
	public const string AUDIO_MUSIC_GAME_GO = "4 - lv.1/Ready Go";
	public const string AUDIO_MUSIC_GAME_PERFECT = "4 - lv.1/Perfect";
	public const string AUDIO_MUSIC_GAME_GREAT_JOB = "4 - lv.1/Wow, you really did a great job!";

	//--------------------------	Lv 3 ------------------------------------
	public const string AUDIO_LEVEL2_CHOOSE_AREA = "5 - lv.2/Choose an area";
	/// <summary>
	/// The LEVEL2_ constants all share one folder.
	/// </summary>
	public const string AUDIO_LEVEL2_ADD_COLORS = "5 - lv.2/Add more colors";
	public const string AUDIO_LEVEL2_COLORFUL_TATTOOS = "5 - lv.2/I like colorful tattoos";
	public const string AUDIO_LEVEL2_NERVOUS = "5 - lv.2/I'm a bit nervous";
	public const string AUDIO_LEVEL2_MAKE_COLORFUL = "5 - lv.2/Make it colorful";
	public const string AUDIO_LEVEL2_READY = "5 - lv.2/Now, I'm ready for new tattoos";
	public const string AUDIO_LEVEL2_COOL = "5 - lv.2/That's cool";
	public const string AUDIO_LEVEL2_WHICH_ONE = "5 - lv.2/Which one is the best one";
	//--------------------------	Lv 4 ------------------------------------
	public const string AUDIO_LEVEL34_AMAZING = "6 - lv.3.4/Amazing";
	/// <summary>
	/// These match the entries of the AUDIO_LEVEL34 array, so a value returned by the random
	/// helpers equals one of these constants.
	/// </summary>
	public const string AUDIO_LEVEL34_COOL = "6 - lv.3.4/Cool";
	public const string AUDIO_LEVEL34_FANTASTIC = "6 - lv.3.4/Fantastic";
	public const string AUDIO_LEVEL34_GREAT = "6 - lv.3.4/Great";
	public const string AUDIO_LEVEL34_I_LOVE_IT = "6 - lv.3.4/I love it";
	public const string AUDIO_LEVEL34_PERFECT = "6 - lv.3.4/Perfect2";
	public const string AUDIO_LEVEL34_SUPER_COOL = "6 - lv.3.4/Super Cool";
	public const string AUDIO_LEVEL34_TRY_MORE = "6 - lv.3.4/Try more";

	//--------------------------	Instruments ------------------------------------

	public const string AUDIO_INSTRUMENT_KEYBOARD_LONG = "SFX/Instruments/keyboardLong";
	/// <summary>
	/// These repeat the entries of the instrument arrays above.
	/// </summary>
	public const string AUDIO_INSTRUMENT_KEYBOARD_SHORT = "SFX/Instruments/keyboardShort";
	public const string AUDIO_INSTRUMENT_DRUM_LONG = "SFX/Instruments/drumLong";
	public const string AUDIO_INSTRUMENT_DRUM_SHORT = "SFX/Instruments/drumShort";
	public const string AUDIO_INSTRUMENT_BASS_LONG = "SFX/Instruments/bassLong";
	public const string AUDIO_INSTRUMENT_BASS_SHORT = "SFX/Instruments/bassShort";

	public const string AUDIO_INSTRUMENT_GUITAR_LONG = "SFX/Instruments/guitarLong";
	public const string AUDIO_INSTRUMENT_GUITAR_SHORT = "SFX/Instruments/guitarShort";
	/// <summary>
	/// The LEVEL5_ constants all share one folder.
	/// </summary>
	public const string AUDIO_LEVEL5_LIGHTS_CHOOSE = "7 - lv.5/A lots more lights to choose";
	public const string AUDIO_LEVEL5_ALL_DONE = "7 - lv.5/All Done. Let's go and have a good rest for the show";
	public const string AUDIO_LEVEL5_AMY_DRUMS = "7 - lv.5/Amy's drums";
	public const string AUDIO_LEVEL5_CAREFUL = "7 - lv.5/Careful";
	public const string AUDIO_LEVEL5_CLEAN_STAGE = "7 - lv.5/Clean up the stage";
	public const string AUDIO_LEVEL5_DORA_KEYBOARD = "7 - lv.5/Dora's keyboard";
	public const string AUDIO_LEVEL5_TURN_ON_LIGHTS = "7 - lv.5/It's bit dark here. let's turn on the lights";
	public const string AUDIO_LEVEL5_JASMINE_BASS = "7 - lv.5/Jasmine's Base";
	public const string AUDIO_LEVEL5_ROCK_SHOW = "7 - lv.5/Let's rock the show";
	public const string AUDIO_LEVEL5_MY_GUITAR = "7 - lv.5/My Guitar";
	public const string AUDIO_LEVEL5_MORE_DECORATIONS = "7 - lv.5/My stage should be cooler, let's add more decorations";
	public const string AUDIO_LEVEL5_SET_INSTRUMENT = "7 - lv.5/OK, it's ready to set the instrument";
	public const string AUDIO_LEVEL5_TURN_ON_LIGHTS2 = "7 - lv.5/let's turn on the lights";

	/// <summary>
	/// Background music entries are all under the BGM folder.
	/// </summary>
	public const string AUDIO_LV1_BG = "BGM/lv1 fixing lv5 stage decor";
	public const string AUDIO_LV1_MUSIC_GAME = "BGM/lv1 practise";
	public const string AUDIO_LV6_MUSIC_GAME = "BGM/lv6 show";
	/// <summary>
	/// UI sound names; POP_UP_OPEN and POP_UP_CLOSE are played by every popup controller's Show and
	/// Close.
	/// </summary>
	public const string AUDIO_UI_MENU_CLOSE = "UI/menu_close";
	public const string AUDIO_UI_MENU_OPEN = "UI/menu_open";
	public const string AUDIO_UI_SHINY = "UI/shiny";
	public const string AUDIO_UI_BLINK = "UI/blink";
	public const string AUDIO_UI_POP_UP_OPEN = "UI/pop_up_open";
	public const string AUDIO_UI_POP_UP_CLOSE = "UI/pop_up_close";
	public const string AUDIO_UI_TAP_POINTOUT = "UI/tap_pointout";
	public const string AUDIO_UI_CONGRATULATIONS = "UI/congratulations";
	public const string AUDIO_UI_MAGICWAND = "UI/MagicWand";
	public const string AUDIO_UI_ROPE_SWING = "UI/RopeSwing";
	public const string AUDIO_UI_MORE_GAME = "UI/moregame";
	public const string AUDIO_UI_GLASS_CRACK = "UI/GlassCrackCrunch1";

	/// <summary>
	/// A single standalone sound effect name.
	/// </summary>
	public const string AUDIO_AUDIENCE_CHEER = "SFX/audience_cheer";

	/// <summary>
	/// The same four values as the AUDIO_TUNNING and AUDIO_PLAY_SLIBE arrays.
	/// </summary>
	public const string AUDIO_TUNNING_1 = "SFX/TunningTest/1";
	public const string AUDIO_TUNNING_2 = "SFX/TunningTest/2";
	public const string AUDIO_TUNNING_3 = "SFX/TunningTest/3";
	public const string AUDIO_TUNNING_4 = "SFX/TunningTest/4";

	public const string AUDIO_SFX_SOAP_USING = "SFX/soapusing";
	public const string AUDIO_SFX_TOOL_PICK = "SFX/pick_up_tool";
	/// <summary>
	/// Played by ShowOKMark.
	/// </summary>
	public const string AUDIO_SFX_COMPLETE_MARK = "SFX/docomplete";
	public const string AUDIO_SFX_ROTATE = "SFX/rotate";
	public const string AUDIO_SFX_PUT = "SFX/put";

    #endregion

    #region IAP
    /// <summary>
    /// Four product ids per group; this group and the _GP group use the same last segments.
    /// </summary>
    public const string IAPID_ALL_AM = "net.dorlavik.my_soccersis.unlockall";
    public const string IAPID_PACK_LEVEL_AM = "net.dorlavik.my_soccersis.levels";
    public const string IAPID_PACK_DECORATION_AM = "net.dorlavik.my_soccersis.decorations";
    public const string IAPID_PACK_NOADS_AM = "net.dorlavik.my_soccersis.noads";

    /// <summary>
    /// The middle segment here differs from the _AM group, so the two groups cannot be swapped.
    /// </summary>
    public const string IAPID_ALL_GP = "net.dorlavik.my_soccer_sis.unlockall";
	public const string IAPID_PACK_LEVEL_GP = "net.dorlavik.my_soccer_sis.levels";
	public const string IAPID_PACK_DECORATION_GP = "net.dorlavik.my_soccer_sis.decorations";
	public const string IAPID_PACK_NOADS_GP = "net.dorlavik.my_soccer_sis.noads";

	#endregion
}
