/*
 * Holds string keys for screens, dialogs, buttons and ad events, built by joining path-like
 * segments. The segment fields end in a slash, while the event suffixes (CLICKED, SHOWN,
 * SHOWN_FAILED, CLOSE) do not. Each composed field concatenates a page prefix, an optional dialog
 * or ad segment, an optional button segment and usually a suffix. All composed values are computed
 * once, when the class's static fields are initialized, from segment fields declared above them.
 * The lowercase const identifiers stand apart and join no composed key.
 */
using System;using UnityEngine;

public class UsageKeys
{
    /// <summary>
    /// Segment fields end with a slash so that joining two of them keeps a single separator; a key
    /// whose last part is a segment keeps that trailing slash.
    /// </summary>
    public static string MISSON_PREFIX = "MISSON/";
    public static string MISSON_BUTTON = "MISSON_BUTTON/";
    public static string DAILY_PRIZE = "DAILY_PRIZE/";
    public static string DAILY_PRIZE_DIALOG = "DAILY_PRIZE_DIALOG/";
    public static string AD_FOR_DOUBLE = "AD_FOR_DOUBLE/";
    public static string GET_PRIZE = "GET_PRIZE/";
    public static string CANCEL = "CANCEL/";
    public static string STAGE_PREFIX = "STAGE/";
    public static string STAGE_BUTTON = "STAGE_BUTTON/";
    public static string GAME_PREFIX = "GAME/";
    public static string PAUSE = "PAUSE/";
    public static string HINT = "HINT/";
    public static string ANSWER = "ANSWER/";
    public static string REPLAY = "REPLAY/";
    public static string PRESTEP = "PRESTEP/";
    public static string STAGE_PASSED_TIME = "STAGE_PASS_TIME/";
    public static string PAUSE_DIALOG = "PAUSE_DIALOG/";
    public static string RETRY = "RETRY/";
    public static string CONTINUE = "CONTINUE/";
    public static string SOUND_OFF = "SOUND_OFF/";
    public static string SOUND_ON = "SOUND_ON/";
    public static string HOME = "HOME/";
    public static string RATE = "RATE/";
    public static string RATE_DIALOG = "RATE_DIALOG/";
    public static string STAR = "RETRY/";
    public static string HINT_DIALOG = "HINT_DIALOG/";
    public static string USECOIN = "USECOIN/";
    public static string WATCHADS = "WATCHADS/";
    public static string LEVEL_UP = "LEVEL_UP/";
    public static string OK = "OK/";
    public static string GUIDE_DIALOG = "GUIDE_DIALOG/";
    public static string ANSWER_DIALOG = "ANSWER_DIALOG/";
    public static string LUCKY_DIALOG = "LUCKY_DIALOG/";
    public static string STAGEPASS_DIALOG = "STAGEPASS_DIALOG/";
    public static string NEXTSTAGE = "NEXT/";
    public static string SHARE = "SHARE/";
    public static string AD_STAGEPASS_INTERSTITAL = "AD_STAGEPASS_INTERSTITAL/";
    public static string AD_GAME2STAGE_INTERSTITAL = "AD_GAME2STAGE_INTERSTITAL/";
    public static string AD_STAGE2GAME_INTERSTITAL = "AD_STAGE2GAME_INTERSTITAL/";
    public static string AD_SHARERETURN_INTERSTITAL = "AD_SHARERETURN_INTERSTITAL/";
    /// <summary>
    /// A const, unlike the static fields, is copied into calling code at compile time, so changing
    /// it only takes effect in code compiled afterwards; it has no slash and joins no composed key.
    /// </summary>
    public const string AdShareReturn = "share_return_interstitial";
    public static string AD_GAME_NATIVE = "AD_GAME_NATIVE/";
    public static string AD_GAMEGRADE_NATIVE = "AD_GAMEGRADE_NATIVE/";
    public static string AD_HINT_REWARD = "AD_HINT_REWARD/";
    public static string AD_LUCKYCHANCE_REWARD = "AD_LUCKYCHANCE_REWARD/";
    public static string AD_DAILYPRIZE_REWARD = "AD_DAILYPRIZE_REWARD/";
    public static string AD_FREECOIN_REWARD = "AD_FREECOIN_REWARD/";
    /// <summary>
    /// Suffixes carry no trailing slash, so placing one last gives a key without a trailing slash.
    /// </summary>
    public static string CLICKED = "CLICKED";
    public static string SHOWN = "SHOWN";
    public static string SHOWN_FAILED = "SHOWN_FAILED";
    public static string CLOSE = "CLOSE";
    public static string USER_COIN = "USER_COIN/";

    /// <summary>
    /// Lowercase identifiers without separators, in a different form from the path-style keys; like
    /// the const above, their text is fixed into callers when they are compiled.
    /// </summary>
    public const string AdGame = "ad_game_native";
    public const string AdGameGrade = "ad_game_grade_native";
    public const string AdHint = "ad_hint_reward";
    public const string AdLuckyChance = "ad_lucky_chance_reward";
    public const string AdDailyPrize = "ad_daily_pirze_reward";
    public const string AdFreeCoin = "ad_free_coin_reward";

    /// <summary>
    /// Static field initializers run in the order the fields are written, so each composed field
    /// must stay below every segment it reads. Moved above one, it would read null, which string
    /// concatenation treats as empty, silently dropping that segment. Because the fields are not
    /// readonly, reassigning a segment later does not change composed values already built.
    /// Example: MISSON_PREFIX + SHOWN gives MISSON/SHOWN.
    /// </summary>
    public static string MISSION_PAGE_SHOWN = MISSON_PREFIX + SHOWN;
    public static string MISSION_PAGE_MISSON_BUTTON = MISSON_PREFIX + MISSON_BUTTON + CLICKED;
    public static string MISSION_PAGE_CANCEL_CLICKED = MISSON_PREFIX + CANCEL + CLICKED;
    public static string MISSION_PAGE_DAILY_PRIZE_CLICKED = MISSON_PREFIX + DAILY_PRIZE +CLICKED;
    /// <summary>
    /// No page prefix is added here, so the value is just DAILY_PRIZE_DIALOG/SHOWN; the field
    /// name's HOME_PAGE part is not in the text.
    /// </summary>
    public static string HOME_PAGE_DAILY_PRIZE_DIALOG_SHOWN = DAILY_PRIZE_DIALOG + SHOWN;
    public static string DAILY_PRIZE_DIALOG_AD_FOR_DOUBLE_CLICKED = DAILY_PRIZE_DIALOG + AD_FOR_DOUBLE + CLICKED;
    public static string DAILY_PRIZE_DIALOG_GET_PRIZE_CLICKED = DAILY_PRIZE_DIALOG + GET_PRIZE + CLICKED;
    public static string DAILY_PRIZE_DIALOG_CANCEL_CLICKED = DAILY_PRIZE_DIALOG + CANCEL + CLICKED;
    public static string DAILY_PRIZE_DIALOG_DAILYPRIZE_REWARD_SHOWN = DAILY_PRIZE_DIALOG + AD_DAILYPRIZE_REWARD + SHOWN;
    public static string DAILY_PRIZE_DIALOG_DAILYPRIZE_REWARD_SHOWN_FAILED = DAILY_PRIZE_DIALOG + AD_DAILYPRIZE_REWARD + SHOWN_FAILED;
    public static string DAILY_PRIZE_DIALOG_DAILYPRIZE_REWARD_CLICK = DAILY_PRIZE_DIALOG + AD_DAILYPRIZE_REWARD + CLICKED;
    public static string DAILY_PRIZE_DIALOG_DAILYPRIZE_REWARD_CLOSE = DAILY_PRIZE_DIALOG + AD_DAILYPRIZE_REWARD + CLOSE;


    public static string STAGE_PAGE_SHOWN = STAGE_PREFIX + SHOWN;
    /// <summary>
    /// Ends at STAGE_BUTTON with no suffix, so the value is STAGE/STAGE_BUTTON/ with its trailing
    /// slash.
    /// </summary>
    public static string STAGE_PAGE_STAGE_BUTTON = STAGE_PREFIX + STAGE_BUTTON;
    public static string STAGE_PAGE_CANCEL_CLICKED = STAGE_PREFIX + CANCEL + CLICKED;
    /// <summary>
    /// Stage page ad keys join prefix, ad segment and suffix, for example
    /// STAGE/AD_GAME2STAGE_INTERSTITAL/SHOWN.
    /// </summary>
    public static string STAGE_PAGE_GAME2STAGE_INTERSTITAL_SHOWN = STAGE_PREFIX + AD_GAME2STAGE_INTERSTITAL + SHOWN;
    public static string STAGE_PAGE_GAME2STAGE_INTERSTITAL_SHOWN_FAILED = STAGE_PREFIX + AD_GAME2STAGE_INTERSTITAL + SHOWN_FAILED;
    public static string STAGE_PAGE_GAME2STAGE_INTERSTITAL_CLICK = STAGE_PREFIX + AD_GAME2STAGE_INTERSTITAL + CLICKED;
    public static string STAGE_PAGE_GAME2STAGE_INTERSTITAL_CLOSE = STAGE_PREFIX + AD_GAME2STAGE_INTERSTITAL + CLOSE;

    public static string GAME_SHOWN = GAME_PREFIX + SHOWN;
    public static string GAME_PAUSE_CLICKED = GAME_PREFIX + PAUSE +CLICKED;
    /// <summary>
    /// These button keys stop at the segment, e.g. GAME/HINT/, unlike the pause and cancel keys
    /// around them, which add CLICKED.
    /// </summary>
    public static string GAME_HINT_CLICKED = GAME_PREFIX + HINT;
    public static string GAME_ASWER_CLICKED = GAME_PREFIX + ANSWER;
    public static string GAME_REPLAY_CLICKED = GAME_PREFIX + REPLAY;
    public static string GAME_PRESTEP_CLICKED = GAME_PREFIX + PRESTEP;
    public static string GAME_CANCEL_CLICKED = GAME_PREFIX + CANCEL +CLICKED;
    /// <summary>
    /// The text comes from the segment's value, so this key reads GAME/STAGE_PASS_TIME/ rather than
    /// matching the field name.
    /// </summary>
    public static string GAME_STAGE_PASSED_TIME = GAME_PREFIX + STAGE_PASSED_TIME;

    /// <summary>
    /// GAME/ + AD_STAGE2GAME_INTERSTITAL/ + SHOWN_FAILED gives
    /// GAME/AD_STAGE2GAME_INTERSTITAL/SHOWN_FAILED.
    /// </summary>
    public static string GAME_STAGE2GAME_INTERSTITAL_SHOWN = GAME_PREFIX + AD_STAGE2GAME_INTERSTITAL + SHOWN;
    public static string GAME_STAGE2GAME_INTERSTITAL_SHOWN_FAILED = GAME_PREFIX + AD_STAGE2GAME_INTERSTITAL + SHOWN_FAILED;
    public static string GAME_STAGE2GAME_INTERSTITAL_CLICK = GAME_PREFIX + AD_STAGE2GAME_INTERSTITAL + CLICKED;
    public static string GAME_STAGE2GAME_INTERSTITAL_CLOSE = GAME_PREFIX + AD_STAGE2GAME_INTERSTITAL + CLOSE;

    /// <summary>
    /// Two native ad segments share the same four suffixes, giving eight keys that differ only in
    /// the middle segment.
    /// </summary>
    public static string GAME_AD_GAME_NATIVE_SHOWN = GAME_PREFIX + AD_GAME_NATIVE + SHOWN;
    public static string GAME_AD_GAME_NATIVE_SHOWN_FAILED = GAME_PREFIX + AD_GAME_NATIVE + SHOWN_FAILED;
    public static string GAME_AD_GAME_NATIVE_CLICK = GAME_PREFIX + AD_GAME_NATIVE + CLICKED;
    public static string GAME_AD_GAME_NATIVE_CLOSE = GAME_PREFIX + AD_GAME_NATIVE + CLOSE;
    public static string GAME_AD_GAMEGRADE_NATIVE_SHOWN = GAME_PREFIX + AD_GAMEGRADE_NATIVE + SHOWN;
    public static string GAME_AD_GAMEGRADE_NATIVE_SHOWN_FAILED = GAME_PREFIX + AD_GAMEGRADE_NATIVE + SHOWN_FAILED;
    public static string GAME_AD_GAMEGRADE_NATIVE_CLICK = GAME_PREFIX + AD_GAMEGRADE_NATIVE + CLICKED;
    public static string GAME_AD_GAMEGRADE_NATIVE_CLOSE = GAME_PREFIX + AD_GAMEGRADE_NATIVE + CLOSE;

    /// <summary>
    /// Dialog button keys have four parts; for example GAME/ + PAUSE_DIALOG/ + RETRY/ + CLICKED
    /// yields GAME/PAUSE_DIALOG/RETRY/CLICKED.
    /// </summary>
    public static string GAME_PAUSE_DIALOG_SHOWN = GAME_PREFIX + PAUSE_DIALOG + SHOWN;
    public static string GAME_PAUSE_DIALOG_RETRY_CLICKED = GAME_PREFIX + PAUSE_DIALOG + RETRY + CLICKED;
    /// <summary>
    /// This one ends in SHOWN, giving GAME/PAUSE_DIALOG/CONTINUE/SHOWN.
    /// </summary>
    public static string GAME_PAUSE_DIALOG_CONTINUE_SHOWN = GAME_PREFIX + PAUSE_DIALOG + CONTINUE + SHOWN;
    public static string GAME_PAUSE_DIALOG_SOUND_ON_CLICKED = GAME_PREFIX + PAUSE_DIALOG + SOUND_ON + CLICKED;
    public static string GAME_PAUSE_DIALOG_SOUND_OFF_CLICKED = GAME_PREFIX + PAUSE_DIALOG + SOUND_OFF + CLICKED;
    public static string GAME_PAUSE_DIALOG_HOME_CLICKED = GAME_PREFIX + PAUSE_DIALOG + HOME + CLICKED;
    public static string GAME_PAUSE_DIALOG_RATE_CLICKED = GAME_PREFIX + PAUSE_DIALOG + RATE + CLICKED;
    public static string GAME_PAUSE_DIALOG_CANCEL_CLICKED = GAME_PREFIX + PAUSE_DIALOG + CANCEL + CLICKED;


    /// <summary>
    /// Level-up keys sit under the mission prefix and use the LEVEL_UP segment with no dialog
    /// segment, e.g. MISSON/LEVEL_UP/OK/CLICKED.
    /// </summary>
    public static string MISSON_PAGE_LEVEL_UP_DIALOG_SHOWN = MISSON_PREFIX + LEVEL_UP + SHOWN;
    public static string MISSON_PAGE_LEVEL_UP_DIALOG_OK_CLICKED = MISSON_PREFIX + LEVEL_UP + OK + CLICKED;
    public static string MISSON_PAGE_LEVEL_UP_DIALOG_CANCEL_CLICKED = MISSON_PREFIX + LEVEL_UP + CANCEL + CLICKED;

    /// <summary>
    /// Guide dialog keys follow the prefix, dialog, button, suffix pattern, e.g.
    /// GAME/GUIDE_DIALOG/CANCEL/CLICKED.
    /// </summary>
    public static string GAME_GUIDE_DIALOG_SHOWN = GAME_PREFIX + GUIDE_DIALOG + SHOWN;
    public static string GAME_GUIDE_DIALOG_OK_CLICKED = GAME_PREFIX + GUIDE_DIALOG + OK + CLICKED;
    public static string GAME_GUIDE_DIALOG_CANCEL_CLICKED = GAME_PREFIX + GUIDE_DIALOG + CANCEL + CLICKED;



    public static string GAME_HINT_DIALOG_SHOWN = GAME_PREFIX + HINT_DIALOG + SHOWN;
    public static string GAME_HINT_DIALOG_USE_COIN_CLICKED = GAME_PREFIX + HINT_DIALOG + USECOIN + CLICKED;
    /// <summary>
    /// WATCHADS here ends in SHOWN and the next line ends in CLICKED, so the two keys differ only
    /// in their last part.
    /// </summary>
    public static string GAME_HINT_DIALOG_WATCHADS_SHOWN = GAME_PREFIX + HINT_DIALOG + WATCHADS + SHOWN;
    public static string GAME_HINT_DIALOG_WATCHADS_CLICKED = GAME_PREFIX + HINT_DIALOG + WATCHADS + CLICKED;
    public static string GAME_HINT_DIALOG_CANCEL_CLICKED = GAME_PREFIX + HINT_DIALOG + CANCEL + CLICKED;
    /// <summary>
    /// The reward-ad keys leave out HINT_DIALOG, so the text is GAME/AD_HINT_REWARD/SHOWN; the
    /// dialog appears only in the field name.
    /// </summary>
    public static string GAME_HINT_DIALOG_AD_HINT_REWARD_SHOWN = GAME_PREFIX + AD_HINT_REWARD + SHOWN;
    public static string GAME_HINT_DIALOG_AD_HINT_REWARD_SHOWN_FAILED = GAME_PREFIX + AD_HINT_REWARD + SHOWN_FAILED;
    public static string GAME_HINT_DIALOG_AD_HINT_REWARD_CLICKED = GAME_PREFIX + AD_HINT_REWARD + CLICKED;
    public static string GAME_HINT_DIALOG_AD_HINT_REWARD_CLOSE = GAME_PREFIX + AD_HINT_REWARD + CLOSE;


    /// <summary>
    /// The answer dialog has fewer keys than the hint dialog: shown, coin use and cancel only.
    /// </summary>
    public static string GAME_ANSWER_DIALOG_SHOWN = GAME_PREFIX + ANSWER_DIALOG + SHOWN;
    public static string GAME_ANSWER_DIALOG_USE_COIN_CLICKED = GAME_PREFIX + ANSWER_DIALOG + USECOIN + CLICKED;
    public static string GAME_ANSWER_DIALOG_CANCEL_CLICKED = GAME_PREFIX + ANSWER_DIALOG + CANCEL + CLICKED;

    public static string GAME_LUCKCHANCE_DIALOG_SHOWN = GAME_PREFIX + LUCKY_DIALOG + SHOWN;
    public static string GAME_LUCKCHANCE_DIALOG_WATCHADS_CLICKED = GAME_PREFIX + LUCKY_DIALOG + WATCHADS + CLICKED;
    public static string GAME_LUCKCHANCE_DIALOG_CANCEL_CLICKED = GAME_PREFIX + LUCKY_DIALOG + CANCEL + CLICKED;
    /// <summary>
    /// As with the hint rewards, the dialog segment is left out, e.g.
    /// GAME/AD_LUCKYCHANCE_REWARD/CLOSE.
    /// </summary>
    public static string GAME_LUCKCHANCE_DIALOG_AD_LUCKYCHANCE_REWARD_SHOWN = GAME_PREFIX + AD_LUCKYCHANCE_REWARD + SHOWN;
    public static string GAME_LUCKCHANCE_DIALOG_AD_LUCKYCHANCE_REWARD_SHOWN_FAILED = GAME_PREFIX + AD_LUCKYCHANCE_REWARD + SHOWN_FAILED;
    public static string GAME_LUCKCHANCE_DIALOG_AD_LUCKYCHANCE_REWARD_CLICKED = GAME_PREFIX + AD_LUCKYCHANCE_REWARD + CLICKED;
    public static string GAME_LUCKCHANCE_DIALOG_AD_LUCKYCHANCE_REWARD_CLOSE = GAME_PREFIX + AD_LUCKYCHANCE_REWARD + CLOSE;



    /// <summary>
    /// NEXTSTAGE's value is NEXT/, so the next-stage key below reads
    /// GAME/STAGEPASS_DIALOG/NEXT/CLICKED.
    /// </summary>
    public static string GAME_STAGE_PASSED_DIALOG_SHOWN = GAME_PREFIX + STAGEPASS_DIALOG + SHOWN;
    public static string GAME_STAGE_PASSED_DIALOG_REPLAY_CLICKED = GAME_PREFIX + STAGEPASS_DIALOG + REPLAY + CLICKED;
    public static string GAME_STAGE_PASSED_DIALOG_NEXT_STAGE_CLICKED = GAME_PREFIX + STAGEPASS_DIALOG + NEXTSTAGE + CLICKED;
    public static string GAME_STAGE_PASSED_DIALOG_SHARE_CLICKED = GAME_PREFIX + STAGEPASS_DIALOG + SHARE + CLICKED;
    public static string GAME_STAGE_PASSED_DIALOG_CANCEL_CLICKED = GAME_PREFIX + STAGEPASS_DIALOG + CANCEL + CLICKED;

    /// <summary>
    /// These interstitial keys also skip the dialog segment, e.g.
    /// GAME/AD_STAGEPASS_INTERSTITAL/CLICKED. Any two fields built from the same segments produce
    /// identical strings, so a new key needs a distinct combination.
    /// </summary>
    public static string GAME_STAGE_PASSED_DIALOG_STAGEPASS_INTERSTITAL_SHOWN = GAME_PREFIX + AD_STAGEPASS_INTERSTITAL + SHOWN;
    public static string GAME_STAGE_PASSED_DIALOG_STAGEPASS_INTERSTITAL_SHOWN_FAILED = GAME_PREFIX + AD_STAGEPASS_INTERSTITAL + SHOWN_FAILED;
    public static string GAME_STAGE_PASSED_DIALOG_STAGEPASS_INTERSTITAL_CLICKED = GAME_PREFIX + AD_STAGEPASS_INTERSTITAL + CLICKED;
    public static string GAME_STAGE_PASSED_DIALOG_STAGEPASS_INTERSTITAL_CLOSE = GAME_PREFIX + AD_STAGEPASS_INTERSTITAL + CLOSE;

}
