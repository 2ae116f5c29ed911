/*
 * Runs a Unity word puzzle in which the characters of a stored name become letter tiles that the
 * player taps into a phrase of words, with a scrolling level menu behind two curtains. Start
 * builds the whole interface in code, levelClick opens a level, and BuildLevel creates the tiles
 * for names[name_order[level][name_number]]. Each tap goes through buttonClick, which rebuilds
 * s.words and starts a CheckWord thread; that thread and the network Worker threads only set
 * flags, and FixedUpdate applies them on the main thread. Submit starts a chain of FixedUpdate
 * stages (leftover tile penalties, bonuses, a possible record banner, banking the score) that ends
 * in Finished. Finished then builds the next puzzle or returns to the menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Threading;
using System.Net;
using System.Net.Security;
using GoogleMobileAds.Api;
using System.Security.Cryptography.X509Certificates;

public class main : MonoBehaviour {

    /// <summary>
    /// Row width in tiles for the current puzzle. BuildLevel resets it to 7 and widens it for long
    /// words or long names. Start reads the initial 7 when it sizes the spacebar, and SetTileLines
    /// and SetSolutionLines both wrap rows by it.
    /// </summary>
    int chars_per_line = 7;
    /// <summary>
    /// BuildLevel sets it to an index into names.
    /// </summary>
    int name_index;

    /// <summary>
    /// Found by the name "Canvas" in Start. The puzzle buttons, progress bar, post controls and
    /// both tile containers hang under it, and levelClick activates it when a level opens.
    /// </summary>
    GameObject main_canvas_go;
    Canvas main_canvas;

    /// <summary>
    /// A second tile for each character, laid out at the same bottom positions as tile_go but drawn
    /// fully transparent. ScreenCap makes these opaque for the share image so the full name shows,
    /// and both restore paths set their alpha back to 0.
    /// </summary>
    GameObject[] tile_k_go;
    tile[] tile_k_s;

    /// <summary>
    /// Playable tiles, one per character of names[name_index]; index equals character position.
    /// </summary>
    GameObject[] tile_go;
    tile[] tile_s;

    /// <summary>
    /// Pixels added between neighbouring tiles in a row. SetBottomTiles also adds it once to the
    /// base height when a name needs more than two rows.
    /// </summary>
    float tile_gap = 2f;

    GameObject spacebar_go;
    Button spacebar_b;
    RectTransform spacebar_rt;
    Image spacebar_i;
    Vector3 spacebar_v3;

    GameObject submit_go;
    Button submit_b;
    RectTransform submit_rt;
    Image submit_i;
    Vector3 submit_v3;

    GameObject back_go;
    Button back_b;
    RectTransform back_rt;
    Image back_i;
    Vector3 back_v3;

    GameObject progress_bg_go;
    Image progress_bg_ri;
    RectTransform progress_bg_rt;

    GameObject progress_fg_go;
    Image progress_fg_ri;
    RectTransform progress_fg_rt;

    GameObject backall_go;
    Button backall_b;
    RectTransform backall_rt;
    Image backall_i;
    Vector3 backall_v3;

    GameObject tile_score_go;
    UnityEngine.UI.Text tile_score_t;

    GameObject word_score_go;
    UnityEngine.UI.Text word_score_t;

    GameObject tile_bonus_go;
    UnityEngine.UI.Text tile_bonus_t;

    GameObject level_high_go;
    UnityEngine.UI.Text level_high_t;

    int[] tile_used_array;

    /// <summary>
    /// Score and level index of the level finished last, written by Finished. When LevelAdd reports
    /// a record, FixedUpdate copies them into level_record and into the menu entry of that level.
    /// </summary>
    public static int level_final_score = 0;
    public static int level_final_level = 0;

    GameObject score_go;
    UnityEngine.UI.Text score_t;

    GameObject locked_score_go;
    UnityEngine.UI.Text locked_score_t;

    GameObject level_score_go;
    UnityEngine.UI.Text level_score_t;

    GameObject text_go;
    UnityEngine.UI.Text text_t;

    GameObject s_go;
    solution s;

    GameObject post_msg_bg_go;
    Button post_msg_bg_b;
    Image post_msg_bg_i;

    GameObject post_msg_t_go;
    UnityEngine.UI.Text post_msg_t_t;

    GameObject post_msg_c_go;
    Button post_msg_c_b;
    Image post_msg_c_i;

    GameObject post_msg_a_go;
    Image post_msg_a_i;

    /// <summary>
    /// Horizontal middle of the screen in pixels. Screen.width / 2 is integer division, so an odd
    /// width such as 1081 gives 540. SetTiles and SetBottomTiles center every row on it.
    /// </summary>
    float center;
    /// <summary>
    /// Pixel width of one tile, set by BuildLevel as Screen.width / chars_per_line * 0.9. The
    /// division is on ints before the scale: a 1080-wide screen with 7 per line gives 154 * 0.9 =
    /// 138.6. Tile height is 1.33 times this width and the row pitch is 1.5 times it.
    /// </summary>
    float tile_width;

    /// <summary>
    /// Score banked for the current level across its puzzles. The locked-points stage in
    /// FixedUpdate adds each submitted puzzle's total to it, and Finished and levelClick store and
    /// reload it under "locked_score[level]".
    /// </summary>
    float locked_score;

    /// <summary>
    /// Fraction of the current level's puzzles already finished. Finished adds 1 /
    /// name_order[level].Length per puzzle, so a row of 24 entries advances it by about 0.0417. The
    /// in-game progress bar is 34% of the screen width times this value.
    /// </summary>
    float progress_pct;

    /// <summary>
    /// Index of the open level: it selects a row of name_order and indexes clrs, level_record and
    /// the menu arrays.
    /// </summary>
    int level;
    /// <summary>
    /// Highest level index whose menu entry is shown. It is read from and written to the
    /// "high_level" preference. Start and MoveCurtain show entries 0 through this value, and
    /// Finished raises it when a level is completed.
    /// </summary>
    int high_level;

    GameObject menu_go;
    Canvas menu;

    /// <summary>
    /// Progress bars on the menu entries, one per level. The background bar is tinted with clrs[i]
    /// and its width scales with the stored progress; the foreground is a fixed full-width frame
    /// drawn over it.
    /// </summary>
    GameObject[] level_progress_bg_go;
    Image[] level_progress_bg_ri;
    RectTransform[] level_progress_bg_rt;

    GameObject[] level_progress_fg_go;
    Image[] level_progress_fg_ri;
    RectTransform[] level_progress_fg_rt;

    /// <summary>
    /// Two curtain images parented to the menu. MoveCurtain slides and tilts them apart when a
    /// level opens, and back together when Finished returns to the menu.
    /// </summary>
    GameObject curtain_l_go;
    GameObject curtain_r_go;
    Image curtain_l_ri;
    Image curtain_r_ri;
    RectTransform curtain_l_rt;
    RectTransform curtain_r_rt;

    /// <summary>
    /// Root of the scrolling level list built in Start. The panel holds a ScrollRect holder, which
    /// holds a masked viewport, which holds the content with one entry per level.
    /// </summary>
    GameObject menu_panel_go;
    CanvasRenderer menu_panel_cr;
    RectTransform menu_panel_rect;
    Image menu_panel_i; //for debugging panel scroller rect

    GameObject menu_scroll_go; //the wrapper that scroll rect will use (everything in here, scrolls)
    ScrollRect menu_scroll_sr;
    RectTransform menu_scroll_rect;
    ScrollRect menu_scroll_s;
    CanvasRenderer menu_scroll_cr;
    Image menu_scroll_i; //for debugging panel scroller rect

    GameObject menu_viewport_go;
    RectTransform menu_viewport_rect;
    Mask menu_viewport_mask;
    CanvasRenderer menu_viewport_cr;
    Image menu_viewport_i; //for debugging panel scroller rect

    /// <summary>
    /// Content of the level list. Its pivot and anchors sit at the top, so each entry added in
    /// Start makes it taller and the list grows downwards.
    /// </summary>
    GameObject menu_content_go;
    RectTransform menu_content_rect;

    GameObject menu_v_scroll_go;
    RectTransform menu_v_scroll_rect;
    Scrollbar menu_v_scroll_sb;
    GameObject menu_v_sliding_go;
    GameObject menu_v_handle_go;
    RectTransform menu_v_handle_rect;
    Image menu_v_handle_i;

    GameObject fb_go;
    Button fb_b;
    Image fb_i;

    /// <summary>
    /// The interstitial ad currently loading or loaded. RequestInterstitial replaces it with a
    /// fresh instance after each Show.
    /// </summary>
    InterstitialAd interstitial;
    /// <summary>
    /// Raised by FixedUpdate once interstitial_timer drops below zero. The ad is only shown at the
    /// next Finished, which clears this flag.
    /// </summary>
    bool show_interstitial;

    /// <summary>
    /// Position of the "level_high" text when Start runs. MoveCurtain puts the text back there
    /// while the curtains close.
    /// </summary>
    Vector3 select_level_pos;

    GameObject bg_go;
    RawImage bg_ri;

    /// <summary>
    /// Menu entry arrays. Start replaces these eight-slot arrays with arrays sized to
    /// name_order.Length, so their initial size has no effect on the menu.
    /// </summary>
    GameObject[] level_select = new GameObject[8];
    Image[] level_i = new Image[8];
    Button[] level_b = new Button[8];
    GameObject[] level_select_go = new GameObject[8];
    RectTransform[] level_t_rt = new RectTransform[8];
    UnityEngine.UI.Text[] level_t = new UnityEngine.UI.Text[8];
    GameObject[] level_select_t_go = new GameObject[8];
    RectTransform[] level_select_t_rt = new RectTransform[8];
    UnityEngine.UI.Text[] level_select_t = new UnityEngine.UI.Text[8];
    GameObject[] level_record_go = new GameObject[8];
    UnityEngine.UI.Text[] level_record_t = new UnityEngine.UI.Text[8];
    GameObject[] level_record_ts_go = new GameObject[8];
    UnityEngine.UI.Text[] level_record_ts = new UnityEngine.UI.Text[8];
    GameObject[] level_record_mt_go = new GameObject[8];
    UnityEngine.UI.Text[] level_record_mt = new UnityEngine.UI.Text[8];

    /// <summary>
    /// Roman numeral label for each level entry. Start reads level_string[i] for every row of
    /// name_order, so this array needs at least as many entries as there are levels.
    /// </summary>
    string[] level_string = new string[] { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X", "XI", "XII", "XIII", "XIV", "XV", "XVI", "XVII", "XVIII", "XIX", "XX", "XXI", "XXII", "XXIII", "XXIV", "XXV", "XXVI", "XXVII", "XXVIII", "XXIX", "XXX" };
    /// <summary>
    /// Best score for each puzzle in the open level, indexed by name_number. ScorePull fills it
    /// from the server, with -1 for puzzles the reply leaves out. FixedUpdate shows a best only
    /// when the value is above 0.
    /// </summary>
    public static int[] level_scores = new int[24];
    /// <summary>
    /// Best banked score for each level, indexed by level. LevelPull fills it, with -1 for levels
    /// missing from the reply. FixedUpdate copies a new level record into it when LevelAdd reports
    /// one.
    /// </summary>
    public static int[] level_record = new int[30];
    /// <summary>
    /// Tint for the progress bars of each level, read as clrs[level] and clrs[i]. Like
    /// level_string, it needs an entry for every row of name_order.
    /// </summary>
    Color[] clrs = new Color[] {
        new Color(0f, 0.5f, 0f, 1f),
        new Color(0.5f, 0f, 0f, 1f),
        new Color(0f, 0f, 0.5f, 1f),
        new Color(0.5f, 0.5f, 0f, 1f),
        new Color(0.5f, 0f, 0.5f, 1f),
        new Color(0f, 0.5f, 0.5f, 1f),
        new Color(0f, 0.25f, 0f, 1f),
        new Color(0.25f, 0f, 0f, 1f),
        new Color(0f, 0f, 0.25f, 1f),
        new Color(0.25f, 0.25f, 0f, 1f),
        new Color(0.25f, 0f, 0.25f, 1f),
        new Color(0f, 0.25f, 0.25f, 1f),
        new Color(0.25f, 0.5f, 0f, 1f),
        new Color(0.5f, 0.25f, 0f, 1f),
        new Color(0f, 0.25f, 0.5f, 1f),
        new Color(0f, 0.5f, 1f, 1f),
        new Color(0.5f, 0f, 1f, 1f),
        new Color(1f, 0f, 0.5f, 1f),
        new Color(0.5f, 0.5f, 0.25f, 1f),
        new Color(0.5f, 1f, 0.5f, 1f),
        new Color(0.1f, 0.5f, 0.5f, 1f),
        new Color(0.1f, 0.25f, 0f, 1f),
        new Color(0.25f, 0f, 0f, 1f),
        new Color(1f, 0f, 0.25f, 1f),
        new Color(0.25f, 0.25f, 0.7f, 1f),
        new Color(0.25f, 0.8f, 0.25f, 1f),
        new Color(1f, 0.25f, 0.25f, 1f),
        new Color(0.25f, 0.5f, 0.8f, 1f),
        new Color(0.5f, 0.25f, 0.1f, 1f),
        new Color(0.9f, 0.25f, 0.5f, 1f)
    };

    /// <summary>
    /// Seconds left before an interstitial may be shown. FixedUpdate subtracts Time.deltaTime each
    /// step, and Finished resets it to interstitial_interval after showing an ad. The first ad
    /// therefore waits at least 120 s.
    /// </summary>
    float interstitial_timer = 120f;
    /// <summary>
    /// Reload value for interstitial_timer after each ad is shown. shareClick sets it to 60 and
    /// fbClick sets it to 1000, so the gap after the next ad depends on which of them ran last.
    /// </summary>
    float interstitial_interval = 90f;
    bool do_tiles_left;
    bool do_tiles_left_loop;
    bool good_to_finish;

    /// <summary>
    /// Position of the current puzzle inside name_order[level]; BuildLevel receives
    /// name_order[level][name_number]. It also indexes level_scores and is persisted as
    /// "name_number[level]".
    /// </summary>
    int name_number;
    int total_letters;

    /// <summary>
    /// Layout reference of 1440 by 2560 pixels. The CalcSize and CalcPos helpers convert reference
    /// units or screen fractions into pixels against it.
    /// </summary>
    Vector2 reference_size = new Vector2(1440, 2560);

    /// <summary>
    /// Parents of the playable tiles and the backup tiles. DestroyLevel destroys both, and
    /// ScreenCap reparents them under the share panel for the capture.
    /// </summary>
    GameObject tile_container;
    GameObject tile_k_container;

    /// <summary>
    /// False while BuildLevel lays out tiles, so SetTiles and SetBottomTiles record each tile's
    /// origin_v3 and leave it down. Once true, those layouts mark every tile they place as up.
    /// </summary>
    bool level_built;

    /// <summary>
    /// Row count from the last SetTileLines call. SetBottomTiles raises its base height when this
    /// exceeds 2.
    /// </summary>
    int number_of_lines;
    int current_line;
    /// <summary>
    /// Number of entries in the row SetSolutionLines is filling. After a wrap it restarts at the
    /// size of the part carried over.
    /// </summary>
    int chars_in_line;
    int chars_break;

    bool do_update_lines;
    /// <summary>
    /// Held while the delete button repeats. FixedUpdate removes one character per interval, and
    /// buttonClickEnd or an empty text clears it.
    /// </summary>
    bool do_remove_chars;
    int used_letters;
    bool float_multiply_text_if_a_word;
    bool[] word_is_valid;
    /// <summary>
    /// Raised by CheckWord when it has finished; FixedUpdate then re-enables submit and runs
    /// SetPoints. WaitForCheckWord clears it so a stale result is not applied.
    /// </summary>
    bool go_set_points;
    bool checking_word;
    // The one word check that may be running; see WaitForCheckWord.
    Thread check_thread;
    /// <summary>
    /// Result of CheckWord: true only when every non-space tile is up and every word is valid.
    /// FixedUpdate reads it when do_set_post is raised.
    /// </summary>
    bool enable_post;
    bool change_tile_color;
    /// <summary>
    /// Running sum for one word inside SetPoints. total_points is the sum over all words, and it is
    /// the value the score text counts toward.
    /// </summary>
    float this_points;
    float total_points;
    /// <summary>
    /// Last stage of the submit sequence: moves total_points into locked_score over 15 steps before
    /// Finished runs.
    /// </summary>
    bool do_set_locked_points_loop;
    bool go_set_points_ui;
    /// <summary>
    /// Number shown in score_t, stepped by one per FixedUpdate toward total_points.
    /// </summary>
    int points_ui;
    float points_increments;
    int change_tile_color_to;
    bool did_show_post_message;
    bool do_set_post;
    float level_score_show;
    bool do_long_word_check;
    bool do_longest_word_loop;
    bool do_move_long_word_bonus;
    /// <summary>
    /// Long word bonus still to be added, counted down in steps of do_long_word_bonus_increment,
    /// which is one fifteenth of the bonus.
    /// </summary>
    float do_long_word_bonus;
    float do_long_word_bonus_increment;
    /// <summary>
    /// Final score of the submitted puzzle. It starts at total_points in Submit, loses the value of
    /// each leftover tile and gains the tile and long-word bonuses. It is then compared with
    /// level_scores[name_number] to decide whether there is a new best.
    /// </summary>
    int total_puzzle_points;
    bool do_move_curtain;
    /// <summary>
    /// Value of the leftover tile being deducted, counted down in fifteenths. It is set to -1 when
    /// the last fraction is applied.
    /// </summary>
    float points_to_remove;
    float points_to_remove_increments;
    bool do_tiles_left_found;
    /// <summary>
    /// Index where the next search for a leftover tile starts, so each leftover tile is deducted
    /// only once.
    /// </summary>
    int do_tiles_left_next;
    bool do_move_tile_score;
    bool do_move_word_score;
    bool do_move_tile_bonus;
    bool do_tile_bonus_loop;
    bool do_tile_bonus_calc;
    float do_tile_bonus_amt;
    float do_tile_bonus_amt_increment;
    float tile_score_angle;
    float tile_score_rad;

    /// <summary>
    /// Index in s.words of the word to recolor. CheckWord overwrites it for every word, so when its
    /// loop ends it holds the last word of s.words.
    /// </summary>
    int word_to_change = -1;
    /// <summary>
    /// Tile indexes placed by the last SetTiles or SetBottomTiles call, with -1 for spaces. Tiles
    /// not in this list are sent back to their origin.
    /// </summary>
    List<int> up_tiles = new List<int>();
    bool do_show_post_message = true;
    /// <summary>
    /// Seconds the new record banner grows before it is fixed at scale 1.5.
    /// </summary>
    float do_new_best_wait = 0.35f;
    float do_word_bonus_wait = 0.5f;
    bool do_set_locked_points_calc = true;
    /// <summary>
    /// Delay before a banner starts fading, shared by MoveTileBonus, MoveWordBonus and MoveNewBest.
    /// Each of them resets it to 1 when its fade ends.
    /// </summary>
    float wait = 0.4f;

    /// <summary>
    /// Letters matched against each character. The index found selects the sprite name in
    /// alpha_sprite and the points in alpha_values, so all three arrays must stay in the same
    /// order.
    /// </summary>
    string[] alpha = new string[]
    {
        "a",
        "b",
        "c",
        "d",
        "e",
        "f",
        "g",
        "h",
        "i",
        "j",
        "k",
        "l",
        "m",
        "n",
        "o",
        "p",
        "q",
        "r",
        "s",
        "t",
        "u",
        "v",
        "w",
        "x",
        "y",
        "z"
    };

    string[] alpha_sprite = new string[]
    {
        "ltr_a",
        "ltr_b",
        "ltr_c",
        "ltr_d",
        "ltr_e",
        "ltr_f",
        "ltr_g",
        "ltr_h",
        "ltr_i",
        "ltr_j",
        "ltr_k",
        "ltr_l",
        "ltr_m",
        "ltr_n",
        "ltr_o",
        "ltr_p",
        "ltr_q",
        "ltr_r",
        "ltr_s",
        "ltr_t",
        "ltr_u",
        "ltr_v",
        "ltr_w",
        "ltr_x",
        "ltr_y",
        "ltr_z"
    };

    /// <summary>
    /// Points per letter, in the order of alpha. A valid word "cab" scores c 3 + a 1 + b 3 = 7 in
    /// SetPoints, and a leftover "q" costs 10 in the tiles-left stage.
    /// </summary>
    int[] alpha_values = new int[]
    {
        1,
        3,
        3,
        2,
        1,
        4,
        2,
        4,
        1,
        8,
        5,
        1,
        3,
        1,
        1,
        3,
        10,
        1,
        1,
        1,
        1,
        4,
        4,
        8,
        4,
        10
    };

    string[][] ordered_names = {
        new string[] {
            "john mccain",
    "donald trump",
    "imran khan",
    "barack obama",
    "adolf hitler",
    "arnold schwarzenegger",
    "vladimir putin",
    "nelson mandela",
    "abraham lincoln",
    "john f kennedy",
    "narendra modi",
    "alexander hamilton",
    "joseph stalin",
    "ronald reagan",
    "richard nixon",
    "george washington",
    "george bush",
    "henry kissinger",
    "george w bush",
    "ted kennedy",
    "jimmy carter",
    "theodore roosevelt",
    "martin luther king jr ",
    "emmanuel macron",
    "b r ambedkar",
    "jawaharlal nehru",
    "indira gandhi",
    "lyndon b johnson",
    "thomas jefferson",
    "andrés manuel lópez obrador",
    "dianne feinstein",
    "joe biden",
    "dwight d eisenhower",
    "subhas chandra bose",
    "robert f kennedy",
    "hillary clinton",
    "gerald ford",
    "benito mussolini",
    "boris johnson",
    "andrew cuomo",
    "justin trudeau",
    "margaret thatcher",
    "david duke",
    "vladimir lenin",
    "saddam hussein",
    "harry s truman",
    "ted cruz",
    "ulysses s grant",
    "mike pence",
    "mao zedong",
    "sarah huckabee sanders",
    "john adams",
    "john kerry",
    "nawaz sharif",
    "sarah palin",
    "bernie sanders",
    "malcolm turnbull",
    "george weah",
    "andrew jackson",
    "muhammad ali jinnah",
    "rudy giuliani",
    "fidel castro",
    "mikhail gorbachev",
    "angela merkel",
    "woodrow wilson",
    "jacob rees-mogg",
    "anthony eden",
    "jair bolsonaro",
    "aaron burr",
    "joseph goebbels",
    "dick cheney",
    "nikita khrushchev",
    "oliver cromwell",
    "jeremy bernard corbyn",
    "trey gowdy",
    "benazir bhutto",
    "bal gangadhar tilak",
    "mitch mcconnell",
    "william mckinley",
    "k kamaraj ",
    "lk advani",
    "jayaprakash narayan",
    "m g ramachandran",
    "leon trotsky",
    "betsy devos",
    "jeff sessions",
    "ho chi minh",
    "nikki haley",
    "al gore",
    "ram nath kovind",
    "mahathir mohamad",
    "herbert hoover",
    "james madison",
    "lavrentiy beria",
    "jesse ventura",
    "roman abramovich",
    "andrew johnson",
    "dalai lama"
        },

        new string[] {
            "bryan cranston",
    "lucille ball",
    "robin williams",
    "hugh laurie",
    "betty white",
    "steve carell",
    "michael j fox",
    "patrick stewar",
    "james gandolfini",
    "peter dinklage",
    "tom selleck",
    "julia louis-dreyfus",
    "neil patrick harris",
    "andy griffith",
    "ed oneill",
    "steve buscemi",
    "kelsey grammer",
    "matthew mcconaughey",
    "leonard nimoy",
    "mary tyler moore",
    "dick van dyke",
    "kevin spacey",
    "jennifer aniston",
    "will smith",
    "peter falk",
    "gary sinise",
    "alan alda",
    "henry winkler",
    "tina fey",
    "william shatner",
    "robin wright",
    "danny devito",
    "michael c hall",
    "woody harrelson",
    "larry hagman",
    "james spader",
    "jerry seinfeld",
    "sean bean",
    "jackie gleason",
    "john goodman",
    "katey sagal",
    "amy poehler",
    "kevin bacon",
    "bruce willis",
    "mark harmon",
    "martin sheen",
    "andrew lincoln",
    "john wayne",
    "raymond burr",
    "michael douglas",
    "don knotts",
    "kiefer sutherland",
    "george clooney",
    "tony shalhoub",
    "patrick dempsey",
    "buddy ebsen",
    "jack klugman",
    "ian mcshane",
    "alyson hannigan",
    "barbara edeni",
    "fred gwynne",
    "scott bakula",
    "tim roth",
    "glenn close",
    "ernest borgnine",
    "lynda carter",
    "matthew perry",
    "gillian anderson",
    "donald sutherland",
    "tim curry",
    "harry morgan",
    "christopher meloni",
    "joe mantegna",
    "mariska hargitay",
    "laurence fishburne",
    "christina applegate",
    "david duchovny",
    "matt leblanc",
    "bill bixby",
    "angela lansbury",
    "sam waterston",
    "jim parsons",
    "michael emerson",
    "fred rogers",
    "jennifer love hewitt",
    "ted danson",
    "david mccallum",
    "alec baldwin",
    "kevin james",
    "sarah michelle gellar",
    "wentworth miller",
    "jon hamm",
    "dennis franz",
    "vincent donofrio",
    "ray romano"
        }
    };

    /// <summary>
    /// Puzzle texts. BuildLevel makes one tile per character, spaces included, and splits rows and
    /// words at the spaces. A character not in alpha gets an empty sprite name and adds nothing in
    /// SetPoints.
    /// </summary>
    string[] names = {
        "abby lee miller",
    "adam lind",
    "adele",
    "adrienne bailon",
    "alexa curtin",
    "alexa maetta",
    "alexandra shipp",
    "alex roldan",
    "alice eve",
    "alicia cargile",
    "amal clooney",
    "amanda bynes",
    "amanda markert",
    "amber heard",
    "amber portwood",
    "amber rose",
    "andrea bocelli",
    "andre leon talley",
    "andrew garfield",
    "andy cohen",
    "angel haze",
    "angelina jolie",
    "angella ebagua",
    "angie artiaga",
    "anna faris",
    "anna lisa matias",
    "anna wintour",
    "anne hathaway",
    "annie leibovitz",
    "apollo nida",
    "april stotts",
    "ariana grande",
    "ariel winter",
    "armie hammer",
    "ashlee simpson",
    "ashley salazar",
    "ashton kutcher",
    "aubrey oday",
    "audrina patridge",
    "ava london",
    "aviva drescher",
    "avril lavigne",
    "barack obama",
    "barbara walters",
    "bashorun jide omokore",
    "bella thorne",
    "ben affleck",
    "benedict cumberbatch",
    "ben flajnik",
    "benji madden",
    "ben stiller",
    "bethenny frankel",
    "beyonce",
    "big sean",
    "bill cosby",
    "blac chyna",
    "blake lively",
    "bobbi kristina brown",
    "bobby heyward",
    "bradley cooper",
    "brad pitt",
    "brandi glanville",
    "brandon davis",
    "brandon jenner",
    "briana dejesus",
    "brian austin green",
    "brian hallisay",
    "brie bythewood",
    "brielle zolciak",
    "bristol palin",
    "britney spears",
    "brittany kerr",
    "brittany musick",
    "brody jenner",
    "brooke wehr",
    "caitlyn jenner",
    "caleb reynolds",
    "calvin harris",
    "cameron diaz",
    "cam gigandet",
    "cara delevingne",
    "carl crawford",
    "carley hawkins",
    "carlton gebbia",
    "carole radziwill",
    "casper smart",
    "catelynn lowell",
    "chantelle fraser",
    "charice pempengco",
    "charlie ebersol",
    "charlie hunnam",
    "charlie sheen",
    "charlize theron",
    "chelsea brookshire",
    "chelsea handler",
    "chelsea houska",
    "chelsea kane",
    "cheryl cole",
    "chloe green",
    "chris buckner",
    "chris evans",
    "chris martin",
    "chris noth",
    "chris pratt",
    "christina aguilera",
    "cicely evans",
    "claudia jordan",
    "cole deboer",
    "corey gamble",
    "corey simms",
    "courtney robertson",
    "courtney stodden",
    "cynthia bailey",
    "daisy lewellyn",
    "dakota johnson",
    "dakota meyer",
    "danielle staub",
    "david bowie",
    "david eason",
    "david krause",
    "david lucado",
    "dax shepard",
    "dean mcdermott",
    "dean sheremet",
    "debra danielsen",
    "deena cortese",
    "demi moore",
    "dhar mann",
    "diana ross",
    "dominic purcell",
    "donald trump",
    "dorothy wang",
    "doug hutchison",
    "drake",
    "draya michele",
    "drew chadwick",
    "dr paul nassif",
    "dr terry dubrow",
    "eddie cibrian",
    "ej johnson",
    "elizabeth chambers",
    "ellen degeneres",
    "elliott spencer",
    "emma roberts",
    "emma stone",
    "emma watson",
    "erica mena",
    "eric johnson",
    "eric wilkinson",
    "eva marcille",
    "eva mendes",
    "evan peters",
    "evan ross",
    "evelyn lozada",
    "farrah abraham",
    "farrah franklin",
    "fern mallis",
    "fka twigs",
    "frances bean cobain",
    "frankie grande",
    "french montana",
    "gabourey sidibe",
    "gary shirley",
    "gavin rossdale",
    "geneva s thomas",
    "george clooney",
    "gia giudice",
    "giuliana rancic",
    "gordon ramsay",
    "grace coddington",
    "graham norton",
    "gwen stefani",
    "gwyneth paltrow",
    "hailey baldwin",
    "halle berry",
    "hank baskett",
    "harry styles",
    "heather thomson",
    "hefe wine",
    "heidi montag",
    "henry cavill",
    "hilary duff",
    "hulk hogan",
    "ian somerhalder",
    "ian ziering",
    "ice t",
    "iggy azalea",
    "ireland baldwin",
    "isaac calpito",
    "jackie christie",
    "jackie siegel",
    "jack osbourne",
    "jacqueline conroy",
    "jada pinkett smith",
    "jaden smith",
    "jake gyllenhaal",
    "jameelah artiaga",
    "james franco",
    "james freeman",
    "james packer",
    "jamie dornan",
    "jamie foxx",
    "jamie sangouthai",
    "jamie spears",
    "jason aldean",
    "jason hoppy",
    "javi marroquin",
    "jeff schroeder",
    "jenelle evans",
    "jenna jameson",
    "jenna von oy",
    "jennette mccurdy",
    "jennifer aniston",
    "jennifer garner",
    "jennifer lawrence",
    "jennifer lopez",
    "jennifer love hewitt",
    "jenny mccarthy",
    "jeremy calvert",
    "jeremy clarkson",
    "jeremy meeks",
    "jeremy renner",
    "jessica alba",
    "jessica biel",
    "jessica chastain",
    "jessica henry",
    "jessica lange",
    "jessica simpson",
    "jessica ussery",
    "jessie j",
    "jill zarin",
    "jimmy kimmel",
    "jim parsons",
    "jim toth",
    "jionni lavalle",
    "joan rivers",
    "joe giudice",
    "joel edgerton",
    "joel madden",
    "joe manganiello",
    "joe simpson",
    "john mayer",
    "johnny depp",
    "john wood",
    "jonathan keith",
    "jon gosselin",
    "jonny drubel",
    "jon taffer",
    "jordan lloyd",
    "jo rivera",
    "joseline hernandez",
    "joseph gordon-levitt",
    "josh mckee",
    "josie leisz",
    "joyce giraud",
    "juan pablo galavis",
    "justin bieber",
    "justin lane",
    "justin theroux",
    "justin timberlake",
    "justin verlander",
    "kai hibbard",
    "kail lowry",
    "kaitlynn carter",
    "kaley cuoco",
    "kandi burruss",
    "kanye west",
    "karina kennedy",
    "karrueche tran",
    "kasey dexter",
    "kate gosselin",
    "kate middleton",
    "kate stoltz",
    "kate upton",
    "kathy griffin",
    "katie holmes",
    "katy perry",
    "keaton stromberg",
    "kelley andrews",
    "kelly bensimon",
    "kelly cutrone",
    "kelly osbourne",
    "kelly ripa",
    "kendall jenner",
    "kendra wilkinson",
    "kenya moore",
    "keshia knight pulliam",
    "khloe kardashian",
    "kiki malone",
    "kimberly birch",
    "kim kardashian",
    "kim richards",
    "kim zolciak",
    "kit harington",
    "kordell stewart",
    "kris humphries",
    "kris jenner",
    "krista keller",
    "kristen bell",
    "kristen stewart",
    "kristen taekman",
    "kristina anderson",
    "kristin cavallari",
    "kylie jenner",
    "lady gaga",
    "lamar odom",
    "lamar sally",
    "lana del rey",
    "lara stone",
    "la reid",
    "laura prepon",
    "lauren conrad",
    "lauren pesce",
    "laverne cox",
    "leah jenner",
    "leah messer",
    "leah thomas",
    "leann rimes",
    "leonardo dicaprio",
    "liam hemsworth",
    "liam payne",
    "lilit avagyan",
    "lilly ghalichi",
    "lily collins",
    "lindsay lohan",
    "lionel richie",
    "lisa rinna",
    "lorde",
    "louis tomlinson",
    "luann de lesseps",
    "lucy hale",
    "lydia mclaughlin",
    "lynne curtin",
    "maariyah artiaga",
    "maci bookout",
    "mackenzie standifer",
    "macklemore",
    "maddie ziegler",
    "madonna",
    "maksim chmerkovskiy",
    "mandy winnell",
    "marc anthony",
    "margot robbie",
    "mariah carey",
    "mario lopez",
    "mario singer",
    "mark mcdaniel",
    "mark salling",
    "marlo hampton",
    "mathew knowles",
    "matt baier",
    "matthew hicks",
    "matt leblanc",
    "max joseph",
    "mayim bialik",
    "mckayla maroney",
    "megan fox",
    "mehgan james",
    "melanie blatt",
    "melissa rivers",
    "mendeecees harris",
    "meredith vieira",
    "mia goth",
    "michael abraham",
    "michael padula",
    "michael sam",
    "michael strahan",
    "michelle rodriguez",
    "michelle williams",
    "mike artiaga",
    "mike comrie",
    "mila kunis",
    "miley cyrus",
    "mimi faust",
    "mindy kaling",
    "miranda simms",
    "moises arias",
    "monica haas",
    "morgan stewart",
    "natalia kills",
    "nathan griffith",
    "naya rivera",
    "nelsan ellis",
    "nene leakes",
    "nev schulman",
    "niall horan",
    "nicholas brendon",
    "nicholas hoult",
    "nick cannon",
    "nick cassavetes",
    "nicki minaj",
    "nick lachey",
    "nick loeb",
    "nick young",
    "nicole murphy",
    "nicole richie",
    "nikki ferrell",
    "nikki reed",
    "nina dobrev",
    "olivia wilde",
    "olivier martinez",
    "oprah",
    "owen wilson",
    "ozzy osbourne",
    "paris hilton",
    "claire danes",
    "patti stanger",
    "patti wilkinson",
    "paula patton",
    "paul mccartney",
    "peaches geldof",
    "perrie edwards",
    "peter thomas",
    "phaedra parks",
    "pharrell",
    "porsha williams",
    "prince william",
    "rachel mcadams",
    "rachel roy",
    "ramona singer",
    "raquel curtin",
    "reggie bush",
    "reggie youngblood",
    "rihanna",
    "riley keough",
    "rita ora",
    "rita wilson",
    "robbie kidd",
    "robert pattinson",
    "robin thicke",
    "robin williams",
    "roger mathews",
    "ronda kamihira",
    "rose copeland",
    "rosie perez",
    "roxie sowlaty",
    "roxy sowlaty",
    "russell simmons",
    "ryan dorsey",
    "ryan edwards",
    "ryan gosling",
    "ryan guzman",
    "ryan reynolds",
    "ryan seacrest",
    "ryan sweeting",
    "sam taylor johnson",
    "sarah jessica parker",
    "scott disick",
    "sean penn",
    "selena gomez",
    "selma blair",
    "seth rogen",
    "shaniece hairston",
    "shannon beador",
    "sharon osbourne",
    "shaunie o’neal",
    "sheree buchanan",
    "sherri shepherd",
    "shia labeouf",
    "shonda rhimes",
    "sienna miller",
    "simon saran",
    "snooki",
    "sofia vergara",
    "sofie vissa",
    "solange",
    "sonja morgan",
    "sophie hunter",
    "spencer pratt",
    "stephen fry",
    "sundy carter",
    "taliah artiaga",
    "tallulah willis",
    "tami roman",
    "tammy rivera",
    "tamra barney",
    "tanisha thomas",
    "tara reid",
    "tasha mccauley",
    "taylor kinney",
    "taylor mckinney",
    "taylor swift",
    "teresa davis",
    "teresa giudice",
    "terry richardson",
    "thomas cohen",
    "tia mowry",
    "tina simpson",
    "todd waterman",
    "tom brady",
    "tom hanks",
    "tom hardy",
    "tonye cole",
    "tori spelling",
    "travis garland",
    "travis scott",
    "tricia davis",
    "tristan thompson",
    "tyler baltierra",
    "tyler posey",
    "vanessa lachey",
    "vanessa williams",
    "vee torres",
    "victoria justice",
    "victoria siegel",
    "waka flocka flame",
    "wendy williams",
    "wentworth miller",
    "wesley stromberg",
    "whitney port",
    "willow smith",
    "will smith",
    "willy moon",
    "wiz khalifa",
    "wladimir klitschko",
    "zac efron",
    "zayn malik",
    "john mccain",
    "donald trump",
    "imran khan",
    "barack obama",
    "adolf hitler",
    "vladimir putin",
    "nelson mandela",
    "abraham lincoln",
    "john f kennedy",
    "narendra modi",
    "alexander hamilton",
    "joseph stalin",
    "ronald reagan",
    "richard nixon",
    "george washington",
    "george h w bush",
    "henry kissinger",
    "george w bush",
    "ted kennedy",
    "jimmy carter",
    "theodore roosevelt",
    "martin luther king jr",
    "emmanuel macron",
    "b r ambedkar",
    "jawaharlal nehru",
    "indira gandhi",
    "lyndon b johnson",
    "thomas jefferson",
    "dianne feinstein",
    "joe biden",
    "dwight d eisenhower",
    "subhas chandra bose",
    "robert f kennedy",
    "hillary clinton",
    "gerald ford",
    "benito mussolini",
    "boris johnson",
    "andrew cuomo",
    "justin trudeau",
    "margaret thatcher",
    "david duke",
    "vladimir lenin",
    "saddam hussein",
    "harry s truman",
    "ted cruz",
    "ulysses s grant",
    "mike pence",
    "mao zedong",
    "sarah sanders",
    "john adams",
    "john kerry",
    "nawaz sharif",
    "sarah palin",
    "bernie sanders",
    "malcolm turnbull",
    "george weah",
    "andrew jackson",
    "muhammad ali jinnah",
    "rudy giuliani",
    "fidel castro",
    "mikhail gorbachev",
    "angela merkel",
    "woodrow wilson",
    "jacob rees mogg",
    "anthony eden",
    "jair bolsonaro",
    "aaron burr",
    "joseph goebbels",
    "dick cheney",
    "nikita khrushchev",
    "oliver cromwell",
    "jeremy corbyn",
    "trey gowdy",
    "benazir bhutto",
    "bal gangadhar tilak",
    "mitch mcconnell",
    "william mckinley",
    "leon trotsky",
    "betsy devos",
    "jeff sessions",
    "ho chi minh",
    "nikki haley",
    "al gore",
    "ram nath kovind",
    "mahathir mohamad",
    "herbert hoover",
    "james madison",
    "lavrentiy beria",
    "jesse ventura",
    "roman abramovich",
    "andrew johnson",
    "dalai lama",
    "bryan cranston",
    "lucille ball",
    "robin williams",
    "hugh laurie",
    "betty white",
    "steve carell",
    "michael j fox",
    "patrick stewar",
    "james gandolfini",
    "peter dinklage",
    "tom selleck",
    "neil patrick harris",
    "andy griffith",
    "ed oneill",
    "steve buscemi",
    "kelsey grammer",
    "matthew mcconaughey",
    "leonard nimoy",
    "mary tyler moore",
    "dick van dyke",
    "kevin spacey",
    "jennifer aniston",
    "will smith",
    "peter falk",
    "gary sinise",
    "alan alda",
    "henry winkler",
    "tina fey",
    "william shatner",
    "robin wright",
    "danny devito",
    "michael c hall",
    "woody harrelson",
    "larry hagman",
    "james spader",
    "jerry seinfeld",
    "sean bean",
    "jackie gleason",
    "john goodman",
    "katey sagal",
    "amy poehler",
    "kevin bacon",
    "bruce willis",
    "mark harmon",
    "martin sheen",
    "andrew lincoln",
    "john wayne",
    "raymond burr",
    "michael douglas",
    "don knotts",
    "kiefer sutherland",
    "george clooney",
    "tony shalhoub",
    "patrick dempsey",
    "buddy ebsen",
    "jack klugman",
    "ian mcshane",
    "alyson hannigan",
    "barbara edeni",
    "fred gwynne",
    "scott bakula",
    "tim roth",
    "glenn close",
    "ernest borgnine",
    "lynda carter",
    "matthew perry",
    "gillian anderson",
    "donald sutherland",
    "tim curry",
    "harry morgan",
    "christopher meloni",
    "joe mantegna",
    "mariska hargitay",
    "laurence fishburne",
    "christina applegate",
    "david duchovny",
    "matt leblanc",
    "bill bixby",
    "angela lansbury",
    "sam waterston",
    "jim parsons",
    "michael emerson",
    "fred rogers",
    "jennifer love hewitt",
    "ted danson",
    "david mccallum",
    "alec baldwin",
    "kevin james",
    "sarah michelle gellar",
    "wentworth miller",
    "jon hamm",
    "dennis franz",
    "vincent donofrio",
    "ray romano",
    "lynda carter",
    "matthew perry",
    "gillian anderson",
    "donald sutherland",
    "tim curry",
    "harry morgan",
    "christopher meloni",
    "joe mantegna",
    "mariska hargitay",
    "laurence fishburne",
    "christina applegate",
    "david duchovny",
    "matt leblanc",
    "bill bixby",
    "angela lansbury",
    "sam waterston",
    "jim parsons"
    };

    /// <summary>
    /// One row per level, where each entry is an index into names. The menu gets one entry per row,
    /// and a row's length is the number of puzzles in that level. Every value must be below
    /// names.Length because BuildLevel indexes names with it directly: level 0, puzzle 0 builds
    /// names[45].
    /// </summary>
    int[][] name_order = {
        new int[] {45, 535 , 404 , 503 , 290 , 31 , 427 , 430 , 100 , 298 , 178 , 27 , 384 , 359 , 85 , 558 , 80 , 304 , 227 , 236 , 121 , 492 , 182 , 87},
        new int[] {335 , 530 , 531 , 270 , 443 , 296 , 699 , 58 , 262 , 475 , 543 , 287 , 153 , 630 , 1 , 264 , 162 , 245 , 403 , 363 , 266 , 336 , 78 , 464},
        new int[] {506 , 63 , 324 , 638 , 522 , 537 , 156 , 434 , 243 , 641 , 19 , 412 , 152 , 423 , 628 , 383 , 640 , 396 , 346 , 130 , 429 , 706 , 636 , 545,},
        new int[] {370 , 418 , 491 , 275 , 670 , 607 , 472 , 150 , 62 , 578 , 209 , 39 , 203 , 520 , 554 , 711 , 50 , 276 , 514 , 455 , 115 , 345 , 568 , 553},
        new int[] {25 , 613 , 645 , 610 , 621 , 232 , 76 , 51 , 47 , 498 , 319 , 52 , 215 , 119 , 22 , 438 , 75 , 529 , 688 , 536 , 258 , 230 , 277 , 160},
        new int[] {16 , 563 , 701 , 618 , 96 , 604 , 677 , 170 , 476 , 627 , 696 , 364 , 166 , 111 , 309 , 422 , 577 , 126 , 449 , 291 , 694 , 41 , 651 , 579},
        new int[] {318 , 402 , 509 , 564 , 542 , 546 , 671 , 157 , 523 , 489 , 466 , 686 , 488 , 257 , 131 , 566 , 37 , 353 , 533 , 349 , 255 , 705 , 82 , 411},
        new int[] {439 , 90 , 474 , 589 , 606 , 26 , 274 , 125 , 254 , 177 , 316 , 462 , 644 , 471 , 469 , 49 , 586 , 24 , 99 , 674 , 127 , 428 , 103 , 114},
        new int[] {272 , 658 , 572 , 637 , 387 , 149 , 515 , 86 , 240 , 292 , 386 , 704 , 327 , 223 , 249 , 441 , 219 , 193 , 460 , 337 , 569 , 361 , 394 , 36},
        new int[] {74 , 372 , 487 , 164 , 328 , 128 , 147 , 482 , 135 , 60 , 562 , 526 , 191 , 17 , 619 , 260 , 224 , 371 , 672 , 695 , 603 , 176 , 54 , 122},
        new int[] {133 , 92 , 510 , 419 , 225 , 642 , 486 , 185 , 407 , 635 , 493 , 214 , 588 , 417 , 691 , 146 , 362 , 611 , 108 , 293 , 457 , 32 , 608 , 552},
        new int[] {314 , 322 , 440 , 306 , 662 , 477 , 30 , 238 , 235 , 33 , 341 , 159 , 408 , 354 , 415 , 228 , 447 , 445 , 44 , 416 , 490 , 305 , 294 , 167},
        new int[] {325 , 625 , 241 , 528 , 376 , 454 , 104 , 222 , 107 , 508 , 631 , 295 , 425 , 453 , 46 , 657 , 300 , 573 , 410 , 278 , 190 , 168 , 261 , 367},
        new int[] {116 , 355 , 188 , 88 , 55 , 587 , 289 , 197 , 229 , 134 , 574 , 313 , 7 , 433 , 250 , 213 , 163 , 143 , 598 , 9 , 154 , 259 , 57 , 217},
        new int[] {199 , 288 , 494 , 385 , 583 , 623 , 450 , 198 , 512 , 106 , 565 , 340 , 357 , 265 , 29 , 137 , 284 , 196 , 667 , 634 , 307 , 481 , 38 , 66},
        new int[] {461 , 15 , 470 , 652 , 145 , 282 , 180 , 643 , 633 , 458 , 666 , 112 , 175 , 570 , 330 , 234 , 40 , 709 , 195 , 693 , 141 , 43 , 400 , 401},
        new int[] {646 , 285 , 333 , 279 , 388 , 252 , 391 , 205 , 329 , 703 , 48 , 369 , 95 , 661 , 201 , 212 , 442 , 102 , 495 , 437 , 484 , 332 , 518 , 605},
        new int[] {446 , 480 , 556 , 161 , 436 , 377 , 68 , 390 , 676 , 79 , 347 , 310 , 181 , 317 , 6 , 500 , 77 , 379 , 216 , 650 , 339 , 555 , 263 , 312},
        new int[] {366 , 432 , 53 , 431 , 365 , 682 , 72 , 65 , 389 , 251 , 28 , 544 , 582 , 169 , 23 , 139 , 497 , 521 , 483 , 11 , 20 , 468 , 680 , 452},
        new int[] {580 , 594 , 684 , 256 , 173 , 590 , 538 , 681 , 616 , 395 , 527 , 351 , 397 , 89 , 548 , 414 , 42 , 286 , 326 , 687 , 320 , 609 , 559 , 187},
        new int[] {381 , 511 , 601 , 64 , 690 , 398 , 14 , 689 , 344 , 315 , 534 , 675 , 478 , 659 , 136 , 83 , 360 , 406 , 67 , 358 , 532 , 155 , 660 , 3},
        new int[] {331 , 426 , 352 , 118 , 602 , 208 , 444 , 253 , 581 , 420 , 239 , 424 , 237 , 273 , 221 , 596 , 129 , 10 , 269 , 524 , 69 , 301 , 654 , 281},
        new int[] {323 , 101 , 576 , 668 , 479 , 685 , 698 , 409 , 513 , 12 , 678 , 356 , 171 , 140 , 421 , 348 , 378 , 211 , 220 , 485 , 244 , 132 , 368 , 105},
        new int[] {519 , 0 , 343 , 308 , 218 , 8 , 271 , 268 , 194 , 109 , 311 , 374 , 710 , 70 , 148 , 297 , 174 , 599 , 649 , 465 , 561 , 435 , 617 , 708},
        new int[] {653 , 560 , 591 , 504 , 113 , 673 , 283 , 34 , 584 , 186 , 280 , 97 , 501 , 204 , 207 , 639 , 664 , 91 , 541 , 2 , 632 , 620 , 496 , 124},
        new int[] {151 , 683 , 697 , 647 , 380 , 597 , 200 , 231 , 539 , 451 , 302 , 615 , 463 , 505 , 172 , 35 , 507 , 71 , 226 , 61 , 342 , 210 , 98 , 612},
        new int[] {59 , 123 , 405 , 550 , 382 , 656 , 516 , 557 , 551 , 158 , 702 , 248 , 575 , 517 , 73 , 189 , 56 , 614 , 648 , 338 , 110 , 334 , 18 , 120},
        new int[] {665 , 84 , 595 , 700 , 350 , 549 , 93 , 117 , 467 , 502 , 525 , 13 , 144 , 21 , 373 , 692 , 459 , 375 , 571 , 303 , 399 , 392 , 233 , 393},
        new int[] {540 , 179 , 679 , 600 , 321 , 629 , 655 , 593 , 242 , 592 , 247 , 94 , 4 , 448 , 202 , 622 , 413 , 567 , 184 , 499 , 624 , 138 , 81 , 246}
    };

    /// <summary>
    /// Folder where ScreenCap writes the capture, taken from Application.persistentDataPath.
    /// </summary>
    string cachePath = string.Empty;
    string screenCapNameHtml = string.Empty;
    /// <summary>
    /// Upload name of the last capture. The share dialog links are built from it.
    /// </summary>
    string screenCapNameImg = string.Empty;

    /// <summary>
    /// Found by name in Start. share_go holds the layout rendered into the share image, and cam_go
    /// holds the camera that renders it; both are active only during a share.
    /// </summary>
    GameObject share_go;
    GameObject cam_go;
    /// <summary>
    /// Capture texture from the last share. It is destroyed at the start of the next share.
    /// </summary>
    Texture2D tex;

    /// <summary>
    /// Container positions saved by ScreenCap before it moves the containers. Both restore paths
    /// put the containers back here.
    /// </summary>
    Vector3 tile_container_home;
    Vector3 tile_k_container_home;

    /// <summary>
    /// Set by UploadFileCo when its request ends. FixedUpdate clears it, opens the share dialog if
    /// share_uploaded is set, and restores the tiles.
    /// </summary>
    bool do_send_to_post = false;
    /// <summary>
    /// True when the last upload ended without an error.
    /// </summary>
    bool share_uploaded;

    // Use this for initialization
    void Start()
    {

        // Start builds every part of the scene in code, in this order: ads, saved settings, the
        // curtains, the scrolling level menu with one entry per name_order row, the score texts,
        // the puzzle buttons, the progress bar, the post button, the spacebar and the share
        // prompt. Objects named menu, level_high, Canvas, score, locked_score, level_score,
        // tile_score, word_score, tile_bonus, bg, share and camera must exist in the scene,
        // because their lookups are used with no null check.
        string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
        // The first interstitial is requested straight after initialising, so one can be loaded by
        // the time Finished first finds show_interstitial raised.
        MobileAds.Initialize(appId);
        RequestInterstitial();

        // shareClick stores 0 under "show_post_msg", so once the player has tapped the share
        // prompt, it is not offered again in later sessions.
        if (PlayerPrefs.GetInt("show_post_msg", 1) == 0)
        {
            show_post_msg = false;
        }

        share_go = GameObject.Find("share");
        cam_go = GameObject.Find("camera");

        // high_level must be read before the menu loop, which shows entries 0 through it.
        // Net_Level_Pull runs on its own thread, and its records reach the labels only through
        // do_set_record in FixedUpdate, after the labels exist.
        high_level = PlayerPrefs.GetInt("high_level", 0);
        Net_Level_Pull();

        menu_go = GameObject.Find("menu");
        menu = menu_go.GetComponentInChildren<Canvas>();

        // Each curtain is one screen wide and 1.2 screens tall, centred at 30% and 60% of the
        // width, so together they span the whole width with some overlap.
        curtain_l_go = new GameObject();
        curtain_l_ri = curtain_l_go.AddComponent<Image>();
        curtain_l_ri.sprite = Resources.Load<Sprite>("Sprites/curtain_left");
        curtain_l_rt = curtain_l_go.GetComponentInChildren<RectTransform>();
        curtain_l_rt.sizeDelta = new Vector3(Screen.width, Screen.height * 1.2f);
        curtain_l_go.transform.position = new Vector3(Screen.width * 0.3f, Screen.height * 0.5f, 0f);
        curtain_l_go.transform.SetParent(menu_go.transform);

        curtain_r_go = new GameObject();
        curtain_r_ri = curtain_r_go.AddComponent<Image>();
        curtain_r_ri.sprite = Resources.Load<Sprite>("Sprites/curtain_right");
        curtain_r_rt = curtain_r_go.GetComponentInChildren<RectTransform>();
        curtain_r_rt.sizeDelta = new Vector3(Screen.width, Screen.height * 1.2f);
        curtain_r_go.transform.position = new Vector3(Screen.width * 0.6f, Screen.height * 0.5f, 0f);
        curtain_r_go.transform.SetParent(menu_go.transform);

        menu_panel_go = new GameObject();
        menu_panel_go.name = "menu_panel";
        menu_panel_cr = menu_panel_go.AddComponent<CanvasRenderer>();
        menu_panel_rect = menu_panel_go.AddComponent<RectTransform>();
        menu_panel_rect.pivot = new Vector2(0.5f, 0.5f);
        menu_panel_rect.position = new Vector3(0f, 0f);
        // Panel centre in pixels: on a 1080 by 1920 screen, CalcPosWidth(720) is 540 and
        // CalcPosHeight(1300) is 975.
        menu_panel_rect.anchoredPosition = new Vector2(CalcPosWidth(720), CalcPosHeight(1300));
        // An int literal picks the reference-unit overload and a float literal picks the
        // screen-fraction overload. On a 1080 by 1920 screen, CalcSizeWidth(1400) is 1050 pixels
        // and CalcSizeHeight(0.85f) is 1632.
        menu_panel_rect.sizeDelta = new Vector2(CalcSizeWidth(1400), CalcSizeHeight(0.85f));
        menu_panel_go.transform.SetParent(menu_go.transform);

        menu_panel_i = menu_panel_go.AddComponent<Image>();
        menu_panel_i.color = new Color(0.1f, 0.1f, 0.1f, 0.1f);

        menu_scroll_go = new GameObject();
        menu_scroll_go.name = "menu_scroller";
        menu_scroll_rect = menu_scroll_go.AddComponent<RectTransform>();
        menu_scroll_rect.pivot = new Vector2(0.5f, 0.5f);
        menu_scroll_rect.anchoredPosition = new Vector2(CalcPosWidth(720), CalcPosHeight(1300));
        menu_scroll_rect.sizeDelta = menu_panel_rect.sizeDelta;
        menu_scroll_sr = menu_scroll_go.AddComponent<ScrollRect>();
        menu_scroll_cr = menu_scroll_go.AddComponent<CanvasRenderer>();
        menu_scroll_go.transform.SetParent(menu_panel_go.transform);

        menu_scroll_i = menu_scroll_go.AddComponent<Image>();
        menu_scroll_i.color = new Color(0.3f, 0.3f, 0.3f, 0.1f);

        menu_viewport_go = new GameObject();
        menu_viewport_go.name = "menu_viewport";
        menu_viewport_rect = menu_viewport_go.AddComponent<RectTransform>();
        menu_viewport_rect.pivot = new Vector2(0.5f, 0.5f);
        menu_viewport_rect.sizeDelta = menu_scroll_rect.sizeDelta;
        menu_viewport_rect.anchoredPosition = new Vector2(CalcPosWidth(720), CalcPosHeight(1300));
        // The mask clips the content to the viewport. With showMaskGraphic false, the viewport's
        // own image is hidden but still used as the mask shape.
        menu_viewport_mask = menu_viewport_go.AddComponent<Mask>();
        menu_viewport_mask.showMaskGraphic = false;
        menu_viewport_cr = menu_viewport_go.AddComponent<CanvasRenderer>();
        menu_viewport_go.transform.SetParent(menu_scroll_go.transform);

        menu_viewport_i = menu_viewport_go.AddComponent<Image>();
        menu_viewport_i.color = new Color(0.5f, 0.5f, 0.5f, 0.1f);

        menu_content_go = new GameObject();
        menu_content_go.name = "menu_content";
        menu_content_rect = menu_content_go.AddComponent<RectTransform>();
        menu_content_rect.pivot = new Vector2(0.5f, 1f);
        menu_content_rect.anchorMin = new Vector2(0f, 1f);
        menu_content_rect.anchorMax = new Vector2(0f, 1f);
        // The content starts 100 units tall, and each level entry below adds CalcSizeHeight(400),
        // which sets how far the list can scroll.
        menu_content_rect.sizeDelta = new Vector2(CalcSizeWidth(1400), 100f);
        menu_content_rect.anchoredPosition = new Vector2(CalcPosWidth(720), CalcPosHeight(1300));
        menu_content_go.transform.SetParent(menu_viewport_go.transform);

        menu_v_scroll_go = new GameObject();
        menu_v_scroll_go.name = "h_scroll";
        menu_v_scroll_rect = menu_v_scroll_go.AddComponent<RectTransform>();
        menu_v_scroll_sb = menu_v_scroll_go.AddComponent<Scrollbar>();
        // This scrollbar is wired in below as the ScrollRect's vertical bar. Its handle is a white
        // sprite inside a sliding-area child.
        menu_v_scroll_sb.direction = Scrollbar.Direction.TopToBottom;
        menu_v_scroll_go.transform.SetParent(menu_scroll_go.transform);

        menu_v_sliding_go = new GameObject();
        menu_v_sliding_go.transform.SetParent(menu_v_scroll_go.transform);

        menu_v_handle_go = new GameObject();
        menu_v_handle_rect = menu_v_handle_go.AddComponent<RectTransform>();
        menu_v_handle_i = menu_v_handle_go.AddComponent<Image>();
        menu_v_handle_i.color = new Color(0.7f, 0.7f, 0.7f, 0.1f);
        menu_v_handle_i.sprite = Resources.Load<Sprite>("Textures/white");

        menu_v_handle_go.transform.SetParent(menu_v_sliding_go.transform);

        menu_v_scroll_sb.targetGraphic = menu_v_handle_i;
        menu_v_scroll_sb.handleRect = menu_v_handle_rect;

        // Only vertical scrolling is enabled. The viewport, content and vertical scrollbar built
        // above are linked to the ScrollRect here.
        menu_scroll_sr.horizontalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
        menu_scroll_sr.viewport = menu_viewport_rect;
        menu_scroll_sr.horizontal = false;
        menu_scroll_sr.verticalScrollbar = menu_v_scroll_sb;
        menu_scroll_sr.content = menu_content_rect;

        // creating all the buttons, etc.

        level_select = new GameObject[name_order.Length];
        // Every per-level array is sized from name_order, so adding a row to name_order adds a
        // menu entry. level_string and clrs are read by the same index.
        level_i = new Image[name_order.Length];
        level_b = new Button[name_order.Length];
        level_select_go = new GameObject[name_order.Length];
        level_t_rt = new RectTransform[name_order.Length];
        level_t = new UnityEngine.UI.Text[name_order.Length];
        level_select_t_go = new GameObject[name_order.Length];
        level_select_t_rt = new RectTransform[name_order.Length];
        level_select_t = new UnityEngine.UI.Text[name_order.Length];
        level_record_go = new GameObject[name_order.Length];
        level_record_t = new UnityEngine.UI.Text[name_order.Length];
        level_record_ts_go = new GameObject[name_order.Length];
        level_record_ts = new UnityEngine.UI.Text[name_order.Length];
        level_record_mt_go = new GameObject[name_order.Length];
        level_record_mt = new UnityEngine.UI.Text[name_order.Length];

        level_progress_bg_go = new GameObject[name_order.Length];
        level_progress_bg_ri = new Image[name_order.Length];
        level_progress_bg_rt = new RectTransform[name_order.Length];

        level_progress_fg_go = new GameObject[name_order.Length];
        level_progress_fg_ri = new Image[name_order.Length];
        level_progress_fg_rt = new RectTransform[name_order.Length];

        // Each entry is an Image plus Button. Its children are the Roman label on the left, a best
        // label and a record on the right, the banked score in the middle, and two progress bars
        // at the bottom. Children are positioned in world space first and reparented afterwards,
        // and SetParent keeps those world positions.
        for (int i = 0; i < name_order.Length; i++)
        {
            level_select[i] = new GameObject();
            level_i[i] = level_select[i].AddComponent<Image>();
            level_b[i] = level_select[i].AddComponent<Button>();

            level_select[i].GetComponentInChildren<RectTransform>().pivot = new Vector2(0.5f, 1f);
            level_select[i].GetComponentInChildren<RectTransform>().anchorMin = new Vector2(0f, 1f);
            level_select[i].GetComponentInChildren<RectTransform>().anchorMax = new Vector2(0f, 1f);
            // Entries stack downwards. On a 1920-pixel-tall screen, CalcSizeHeight(1100) is 825
            // and each step is CalcSizeHeight(396) = 297, so entry 0 starts at 825 and entry 1 at
            // 528, before the content is reparented and moved.
            level_select[i].GetComponentInChildren<RectTransform>().position = new Vector2(CalcSizeWidth(0.5f), CalcSizeHeight(1100) + i * -CalcSizeHeight(396));

            level_i[i].sprite = Resources.Load<Sprite>("Sprites/menu_item_container");
            level_b[i].image = level_i[i];

            level_select_go[i] = new GameObject();
            level_select_go[i].transform.position = new Vector3(level_select[i].transform.position.x, level_select[i].transform.position.y - (Screen.height * 0.05f), level_select[i].transform.position.z);
            level_t[i] = level_select_go[i].AddComponent<UnityEngine.UI.Text>();
            level_select_go[i].GetComponentInChildren<RectTransform>().pivot = new Vector2(0.5f, 1f);
            level_select_go[i].GetComponentInChildren<RectTransform>().anchorMin = new Vector2(0f, 1f);
            level_select_go[i].GetComponentInChildren<RectTransform>().anchorMax = new Vector2(0f, 1f);
            level_select_go[i].GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(0.15f), CalcSizeHeight(300));
            // Placed 30% of the width to the left of the entry centre and 30 reference units down.
            // The best label and the record use the mirrored offset to the right.
            level_select_go[i].GetComponentInChildren<RectTransform>().position = new Vector2(level_select[i].GetComponentInChildren<RectTransform>().position.x - CalcSizeWidth(0.3f), level_select[i].GetComponentInChildren<RectTransform>().position.y - CalcSizeHeight(30));
            level_t[i].font = (Resources.Load("Fonts/ears") as Font);
            level_t[i].text = level_string[i];
            level_t[i].resizeTextForBestFit = true;
            level_t[i].resizeTextMinSize = 0;
            level_t[i].resizeTextMaxSize = (int)CalcSizeWidth(200);
            level_t[i].alignment = TextAnchor.UpperLeft;
            level_t[i].color = Color.black;

            level_select_t_go[i] = new GameObject();
            level_select_t_go[i].transform.position = new Vector3(level_select[i].transform.position.x, level_select[i].transform.position.y - (Screen.height * 0.05f), level_select[i].transform.position.z);
            level_select_t[i] = level_select_t_go[i].AddComponent<UnityEngine.UI.Text>();
            level_select_t_go[i].GetComponentInChildren<RectTransform>().pivot = new Vector2(0.5f, 1f);
            level_select_t_go[i].GetComponentInChildren<RectTransform>().anchorMin = new Vector2(1f, 1f);
            level_select_t_go[i].GetComponentInChildren<RectTransform>().anchorMax = new Vector2(1f, 1f);
            level_select_t_go[i].GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(0.15f), CalcSizeHeight(300));
            level_select_t_go[i].GetComponentInChildren<RectTransform>().position = new Vector2(level_select[i].GetComponentInChildren<RectTransform>().position.x + CalcSizeWidth(0.3f), level_select[i].GetComponentInChildren<RectTransform>().position.y - CalcSizeHeight(30));
            level_select_t[i].font = (Resources.Load("Fonts/ears") as Font);
            level_select_t[i].text = "BEST";
            level_select_t[i].resizeTextForBestFit = true;
            level_select_t[i].resizeTextMinSize = 0;
            level_select_t[i].resizeTextMaxSize = (int)CalcSizeWidth(200);
            level_select_t[i].alignment = TextAnchor.UpperRight;
            level_select_t[i].color = Color.black;

            level_record_go[i] = new GameObject();
            level_record_t[i] = level_record_go[i].AddComponent<UnityEngine.UI.Text>();
            level_record_go[i].GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(400), Screen.height * 0.175f);
            level_record_go[i].GetComponentInChildren<RectTransform>().pivot = new Vector2(0.5f, 1f);
            level_record_go[i].GetComponentInChildren<RectTransform>().anchorMin = new Vector2(1f, 1f);
            level_record_go[i].GetComponentInChildren<RectTransform>().anchorMax = new Vector2(1f, 1f);
            level_record_go[i].GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(0.15f), CalcSizeHeight(300));
            level_record_go[i].GetComponentInChildren<RectTransform>().position = new Vector2(level_select[i].GetComponentInChildren<RectTransform>().position.x + CalcSizeWidth(0.3f), level_select[i].GetComponentInChildren<RectTransform>().position.y - CalcSizeHeight(110));
            level_record_t[i].font = (Resources.Load("Fonts/ears") as Font);
            level_record_t[i].text = "---";
            level_record_t[i].resizeTextForBestFit = true;
            level_record_t[i].resizeTextMinSize = 0;
            level_record_t[i].resizeTextMaxSize = (int)CalcSizeWidth(200);
            level_record_t[i].alignment = TextAnchor.UpperRight;
            level_record_t[i].color = Color.black;

            level_record_ts_go[i] = new GameObject();
            level_record_ts[i] = level_record_ts_go[i].AddComponent<UnityEngine.UI.Text>();
            level_record_ts_go[i].GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(400), Screen.height * 0.175f);
            level_record_ts_go[i].GetComponentInChildren<RectTransform>().pivot = new Vector2(0.5f, 1f);
            level_record_ts_go[i].GetComponentInChildren<RectTransform>().anchorMin = new Vector2(1f, 1f);
            level_record_ts_go[i].GetComponentInChildren<RectTransform>().anchorMax = new Vector2(1f, 1f);
            level_record_ts_go[i].GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(0.15f), CalcSizeHeight(300));
            level_record_ts_go[i].GetComponentInChildren<RectTransform>().position = new Vector2(level_select[i].GetComponentInChildren<RectTransform>().position.x + CalcSizeWidth(0), level_select[i].GetComponentInChildren<RectTransform>().position.y - CalcSizeHeight(30));
            level_record_ts[i].font = (Resources.Load("Fonts/ears") as Font);
            // A stored banked score that truncates to 0 shows nothing; otherwise the float is
            // shown as stored.
            if ((int)PlayerPrefs.GetFloat("locked_score[" + i + "]", 0f) == 0)
            {
                level_record_ts[i].text = string.Empty;
            }
            else
            {
                level_record_ts[i].text = string.Empty + PlayerPrefs.GetFloat("locked_score[" + i + "]", 0f);
            }
            level_record_ts[i].resizeTextForBestFit = true;
            level_record_ts[i].resizeTextMinSize = 0;
            level_record_ts[i].resizeTextMaxSize = (int)CalcSizeWidth(180);
            level_record_ts[i].alignment = TextAnchor.UpperCenter;
            level_record_ts[i].color = Color.black;

            level_select[i].GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(1200), CalcSizeHeight(350));

            level_progress_bg_go[i] = new GameObject();
            level_progress_bg_ri[i] = level_progress_bg_go[i].AddComponent<Image>();
            level_progress_bg_ri[i].sprite = Resources.Load<Sprite>("Sprites/progress_bg_s");
            level_progress_bg_rt[i] = level_progress_bg_go[i].GetComponentInChildren<RectTransform>();
            level_progress_bg_ri[i].color = clrs[i];
            level_progress_bg_rt[i].pivot = new Vector2(0, 0.5f);
            level_progress_bg_rt[i].anchorMin = new Vector2(1f, 1f);
            level_progress_bg_rt[i].anchorMax = new Vector2(1f, 1f);
            level_progress_bg_rt[i].position = new Vector2(level_select[i].GetComponentInChildren<RectTransform>().position.x - CalcSizeWidth(0.38f), level_select[i].GetComponentInChildren<RectTransform>().position.y - CalcSizeHeight(260));
            // Width is 800 reference units times the stored progress. A progress of 0.5 gives 400
            // units, which is 300 pixels on a 1080-wide screen. Finished sets the full 800 when
            // the level is completed.
            level_progress_bg_rt[i].sizeDelta = new Vector2(CalcSizeWidth(800) * PlayerPrefs.GetFloat("progress_pct[" + i + "]", 0f), CalcSizeHeight(100));

            level_progress_fg_go[i] = new GameObject();
            level_progress_fg_ri[i] = level_progress_fg_go[i].AddComponent<Image>();
            level_progress_fg_ri[i].sprite = Resources.Load<Sprite>("Sprites/progress_fg_s");
            level_progress_fg_ri[i].type = Image.Type.Sliced;
            level_progress_fg_rt[i] = level_progress_fg_go[i].GetComponentInChildren<RectTransform>();
            level_progress_fg_rt[i].pivot = new Vector2(0, 0.5f);
            level_progress_fg_rt[i].anchorMin = new Vector2(1f, 1f);
            level_progress_fg_rt[i].anchorMax = new Vector2(1f, 1f);
            level_progress_fg_rt[i].position = new Vector2(level_select[i].GetComponentInChildren<RectTransform>().position.x - CalcSizeWidth(0.38f), level_select[i].GetComponentInChildren<RectTransform>().position.y - CalcSizeHeight(260));
            level_progress_fg_rt[i].sizeDelta = new Vector2(CalcSizeWidth(800), CalcSizeHeight(100));

            level_progress_bg_go[i].transform.SetParent(level_select[i].transform);
            level_progress_fg_go[i].transform.SetParent(level_select[i].transform);

            level_record_go[i].transform.SetParent(level_select[i].transform);
            level_select_go[i].transform.SetParent(level_select[i].transform);
            level_select_t_go[i].transform.SetParent(level_select[i].transform);
            level_record_ts_go[i].transform.SetParent(level_select[i].transform);

            level_select[i].transform.SetParent(menu_content_go.transform);

            // The for-loop variable i is one variable shared by all iterations, so the lambda
            // captures the copy j instead. Capturing i would pass the final loop value to every
            // button.
            int j = i;

            level_b[i].onClick.AddListener(() => levelClick(j));
            menu_content_rect.sizeDelta = new Vector2(menu_content_rect.sizeDelta.x, menu_content_rect.sizeDelta.y + CalcSizeHeight(400));

            // Only unlocked levels are visible. MoveCurtain shows the same range again after each
            // return to the menu.
            if (i <= high_level)
            {
                level_select[i].SetActive(true);
            }
            else
            {
                level_select[i].SetActive(false);
            }

        }
        // Sets the content's y to high_level times CalcSizeHeight(615), so with more levels
        // unlocked the list starts further along; with high_level 0 the y is 0.
        menu_content_rect.position = new Vector2(menu_content_rect.position.x, high_level * CalcSizeHeight(615));

        level_high_go = GameObject.Find("level_high");
        level_high_t = level_high_go.GetComponentInChildren<UnityEngine.UI.Text>();
        level_high_t.text = "Select Level";
        select_level_pos = level_high_go.transform.position;
        level_high_go.transform.SetAsLastSibling();

        center = Screen.width / 2;

        main_canvas_go = GameObject.Find("Canvas");

        score_go = GameObject.Find("score");
        score_t = score_go.GetComponentInChildren<UnityEngine.UI.Text>();

        locked_score_go = GameObject.Find("locked_score");
        locked_score_t = locked_score_go.GetComponentInChildren<UnityEngine.UI.Text>();

        level_score_go = GameObject.Find("level_score");
        level_score_t = level_score_go.GetComponentInChildren<UnityEngine.UI.Text>();

        tile_score_go = GameObject.Find("tile_score");
        tile_score_t = tile_score_go.GetComponentInChildren<UnityEngine.UI.Text>();

        word_score_go = GameObject.Find("word_score");
        word_score_t = word_score_go.GetComponentInChildren<UnityEngine.UI.Text>();

        tile_bonus_go = GameObject.Find("tile_bonus");
        tile_bonus_t = tile_bonus_go.GetComponentInChildren<UnityEngine.UI.Text>();

        bg_go = GameObject.Find("bg");
        bg_ri = bg_go.GetComponentInChildren<RawImage>();
        bg_ri.material.color = Color.white;

        submit_go = new GameObject();
        submit_go.name = "submit";
        submit_b = submit_go.AddComponent<Button>();
        submit_rt = submit_go.AddComponent<RectTransform>();
        submit_i = submit_go.AddComponent<Image>();
        submit_rt.sizeDelta = new Vector2(Screen.width * 0.16f, Screen.height * 0.1f);
        submit_go.transform.position = new Vector3(Screen.width * 0.1f, Screen.height * 0.06f, 0f);
        submit_go.transform.SetParent(main_canvas_go.transform);
        submit_i.sprite = Resources.Load<Sprite>("Sprites/submit");
        submit_b.image = submit_i;
        // Submit starts the end-of-puzzle sequence. BuildLevel re-enables this button, and the
        // check results toggle it while the player types.
        submit_b.onClick.AddListener(Submit);

        back_go = new GameObject();
        back_go.name = "bck";
        back_go.transform.SetParent(main_canvas_go.transform);
        back_b = back_go.AddComponent<Button>();
        back_rt = back_go.AddComponent<RectTransform>();
        back_i = back_go.AddComponent<Image>();
        back_rt.sizeDelta = new Vector2(Screen.width * 0.16f, Screen.height * 0.1f);
        back_go.transform.position = new Vector3(Screen.width * 0.9f, Screen.height * 0.06f, 0f);
        back_go.transform.SetParent(main_canvas_go.transform);
        // The back button has no onClick listener. Instead it gets a tile_button whose n is -2,
        // which is the value buttonClick treats as delete.
        back_go.AddComponent<tile_button>();
        back_go.GetComponentInChildren<tile_button>().m = this;
        back_go.GetComponentInChildren<tile_button>().n = -2;
        back_i.sprite = Resources.Load<Sprite>("Sprites/back");
        back_b.image = back_i;

        backall_go = new GameObject();
        backall_go.name = "bckall";
        backall_b = backall_go.AddComponent<Button>();
        backall_rt = backall_go.AddComponent<RectTransform>();
        backall_i = backall_go.AddComponent<Image>();
        backall_rt.sizeDelta = new Vector2(Screen.width * 0.16f, Screen.height * 0.1f);
        backall_go.transform.position = new Vector3(Screen.width * 0.7f, Screen.height * 0.06f, 0f);
        backall_go.transform.SetParent(main_canvas_go.transform);
        backall_i.sprite = Resources.Load<Sprite>("Sprites/backall");
        backall_b.image = backall_i;
        // The reset button calls buttonReset, which rebuilds the current puzzle from scratch.
        backall_b.onClick.AddListener(buttonReset);

        progress_bg_go = new GameObject();
        progress_bg_ri = progress_bg_go.AddComponent<Image>();
        progress_bg_ri.type = Image.Type.Sliced;
        progress_bg_ri.sprite = Resources.Load<Sprite>("Sprites/progress_bg_s");
        progress_bg_rt = progress_bg_go.GetComponentInChildren<RectTransform>();
        // level is still 0 at this point. BuildLevel and Finished retint the bar with the open
        // level's colour.
        progress_bg_ri.color = clrs[level];
        progress_bg_rt.pivot = new Vector2(0, 0.5f);
        progress_bg_rt.position = new Vector2(CalcPosWidth(0.23f), CalcPosHeight(0.06f));
        // progress_pct is 0 before any level is opened, so the filled part starts empty.
        progress_bg_rt.sizeDelta = new Vector2(Screen.width * 0.34f * progress_pct, Screen.height * 0.1f);
        progress_bg_go.transform.SetParent(main_canvas_go.transform);

        progress_fg_go = new GameObject();
        progress_fg_ri = progress_fg_go.AddComponent<Image>();
        progress_fg_ri.type = Image.Type.Sliced;
        progress_fg_ri.sprite = Resources.Load<Sprite>("Sprites/progress_fg_s");
        progress_fg_rt = progress_fg_go.GetComponentInChildren<RectTransform>();
        progress_fg_rt.pivot = new Vector2(0, 0.5f);
        progress_fg_rt.position = new Vector2(CalcPosWidth(0.23f), CalcPosHeight(0.06f));
        progress_fg_rt.sizeDelta = new Vector2(Screen.width * 0.34f, Screen.height * 0.1f);
        progress_fg_go.transform.SetParent(main_canvas_go.transform);

        // post button

        fb_go = new GameObject();
        // Post button: hidden until CheckWord reports every tile used in valid words. Tapping it
        // runs fbClick, which starts the share capture.
        fb_go.name = "post";
        fb_b = fb_go.AddComponent<Button>();
        fb_i = fb_go.AddComponent<Image>();
        fb_i.sprite = Resources.Load<Sprite>("Sprites/post_subtle");
        fb_go.GetComponentInChildren<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
        fb_go.GetComponentInChildren<RectTransform>().position = new Vector2(CalcPosWidth(0.4f), CalcPosHeight(0.06f));
        fb_go.GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(256), CalcSizeHeight(256));
        fb_b.onClick.AddListener(fbClick);
        fb_go.transform.SetParent(main_canvas_go.transform);
        fb_go.SetActive(false);

        //space bar

        spacebar_go = new GameObject();
        spacebar_go.name = "spc";
        spacebar_i = spacebar_go.AddComponent<Image>();
        spacebar_b = spacebar_go.AddComponent<Button>();
        spacebar_rt = spacebar_go.GetComponentInChildren<RectTransform>();
        // Integer division comes first in both sizes. On a 1080-wide screen, 1080 / 9 = 120 gives
        // 972 pixels of width, and 1080 / 7 = 154 gives about 174 pixels of height, since
        // chars_per_line is still 7 here.
        spacebar_rt.sizeDelta = new Vector2(Screen.width / 9 * 0.9f * 9f, Screen.width / chars_per_line * 0.85f * 1.33f);
        spacebar_go.transform.position = new Vector3(center, Screen.height * 0.18f, 0f);
        spacebar_go.transform.SetParent(main_canvas_go.transform);
        spacebar_go.AddComponent<spacebar_button>();
        spacebar_i.sprite = Resources.Load<Sprite>("Sprites/spacebar_wood");
        spacebar_b.image = spacebar_i;

        // The spacebar gets a reference to this component. buttonClick appends a space for any
        // index that is neither -2 nor a tile index.
        spacebar_go.GetComponentInChildren<spacebar_button>().m = this;

        // Share prompt: a tappable background, its text and a bobbing arrow. FixedUpdate shows it
        // the first time a full valid phrase is typed while show_post_msg is set, and a tap on it
        // calls shareClick.
        post_msg_bg_go = new GameObject();
        post_msg_bg_go.name = "post_msg_bg";
        post_msg_bg_b = post_msg_bg_go.AddComponent<Button>();
        post_msg_bg_i = post_msg_bg_go.AddComponent<Image>();
        post_msg_bg_i.type = Image.Type.Sliced;
        post_msg_bg_i.sprite = Resources.Load<Sprite>("Sprites/menu_item_container");
        post_msg_bg_go.GetComponentInChildren<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
        post_msg_bg_go.GetComponentInChildren<RectTransform>().position = new Vector2(CalcPosWidth(600), CalcPosHeight(0.35f));
        post_msg_bg_go.GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(1080), CalcSizeHeight(450));
        post_msg_bg_go.transform.SetParent(main_canvas_go.transform);
        post_msg_bg_b.onClick.AddListener(shareClick);

        post_msg_t_go = new GameObject();
        post_msg_t_go.name = "post_msg_t";
        post_msg_t_t = post_msg_t_go.AddComponent<UnityEngine.UI.Text>();
        post_msg_t_go.GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(400), Screen.height * 0.175f);
        post_msg_t_go.GetComponentInChildren<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
        post_msg_t_go.GetComponentInChildren<RectTransform>().anchorMin = new Vector2(0f, 0f);
        post_msg_t_go.GetComponentInChildren<RectTransform>().anchorMax = new Vector2(0f, 0f);
        post_msg_t_go.GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(1000), CalcSizeHeight(300));
        post_msg_t_go.GetComponentInChildren<RectTransform>().position = new Vector2(CalcPosWidth(600), CalcPosHeight(0.35f));
        post_msg_t_t.font = (Resources.Load("Fonts/ears") as Font);
        post_msg_t_t.text = "share your phrase\r\non social media\r\n\r\n( pauses ads!!! )";
        post_msg_t_t.color = Color.black;
        post_msg_t_t.resizeTextForBestFit = true;
        post_msg_t_t.resizeTextMinSize = 0;
        post_msg_t_t.resizeTextMaxSize = (int)CalcSizeWidth(100);
        post_msg_t_t.alignment = TextAnchor.MiddleCenter;
        post_msg_t_t.color = Color.black;
        post_msg_t_go.transform.SetParent(post_msg_bg_go.transform);

        post_msg_a_go = new GameObject();
        post_msg_a_go.name = "post_msg_a";
        post_msg_a_i = post_msg_a_go.AddComponent<Image>();
        post_msg_a_i.type = Image.Type.Sliced;
        post_msg_a_i.sprite = Resources.Load<Sprite>("Sprites/down_arrow");
        post_msg_a_go.GetComponentInChildren<RectTransform>().pivot = new Vector2(0f, 0.5f);
        post_msg_a_go.GetComponentInChildren<RectTransform>().position = new Vector2(CalcPosWidth(0.3f), CalcPosHeight(0.17f));
        post_msg_a_go.GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(CalcSizeWidth(300), CalcSizeWidth(300));
        post_msg_a_go.transform.SetParent(post_msg_bg_go.transform);

        // Hidden at start; only the do_set_post handling in FixedUpdate shows it.
        post_msg_bg_go.SetActive(false);

        spacebar_go.SetActive(true);
    }

    void RequestInterstitial()
    {

        // Every call makes a new InterstitialAd and a new request. Finished calls this after each
        // Show, so the next ad starts loading straight away.
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder()
            .Build();
        interstitial.LoadAd(request);
    }

    float CalcSizeWidth(int i)
    {
        // Converts reference units to pixels, capped at the reference width. On a 1080-wide
        // screen, 720 gives 540; on a 2000-wide screen the result is 720 itself, so sizes stop
        // growing beyond 1440 pixels of width.
        if (Screen.width > reference_size.x)
        {
            return reference_size.x * (i / reference_size.x);
        }
        return Screen.width * (i / reference_size.x);
    }

    float CalcSizeHeight(int i)
    {
        // Height counterpart of the int CalcSizeWidth. 1300 on a 1920-tall screen gives 975, and
        // any screen taller than 2560 returns the input unchanged.
        if (Screen.height > reference_size.y)
        {
            return reference_size.y * (i / reference_size.y);
        }

        return Screen.height * (i / reference_size.y);
    }

    float CalcSizeWidth(float i)
    {
        // Takes a fraction of the screen width instead of reference units, with the same cap. 0.5f
        // gives 540 on a 1080-wide screen and 720 on any screen wider than 1440.
        if (Screen.width > reference_size.x)
        {
            return i * reference_size.x;
        }

        return Screen.width * i;
    }

    float CalcSizeHeight(float i)
    {
        // Fraction of the screen height, capped at 2560 pixels: 0.85f gives 1632 on a 1920-tall
        // screen.
        if (Screen.height > reference_size.y)
        {
            return i * reference_size.y;
        }

        return Screen.height * i;
    }

    float CalcPosWidth(int i)
    {
        // Positions are not capped, unlike sizes, so they keep scaling with the screen: 720 on a
        // 2880-wide screen gives 1440.
        return Screen.width * (i / reference_size.x);
    }

    float CalcPosHeight(int i)
    {
        // Uncapped height counterpart: 1300 on a 1920-tall screen gives 975.
        return Screen.height * (i / reference_size.y);
    }

    float CalcPosWidth(float i)
    {
        // A plain fraction of the screen width: 0.23f on 1080 pixels is 248.4.
        return Screen.width * i;
    }

    float CalcPosHeight(float i)
    {
        return Screen.height * i;
    }

    /// <summary>
    /// Hides the post button and starts the share capture. If the capture throws, the tiles and
    /// copies are restored here; otherwise FixedUpdate restores them after the upload.
    /// </summary>
    void fbClick()
    {
        // Any path that clears do_show_post_message makes FixedUpdate hide the prompt and bring
        // the spacebar back.
        do_show_post_message = false;
        fb_go.SetActive(false);
        progress_bg_go.SetActive(true);
        progress_fg_go.SetActive(true);

        try
        {
            // The camera and the share panel must be active before ScreenCap runs, because
            // ScreenCap renders that camera into a texture.
            cam_go.SetActive(true);
            share_go.SetActive(true);
            ScreenCap();
        }
        catch (Exception)
        {
            //move tiles, hide temp tiles
            tile_container.transform.SetParent(main_canvas_go.transform);
            tile_k_container.transform.SetParent(main_canvas_go.transform);
            tile_container.transform.position = tile_container_home;
            tile_k_container.transform.position = tile_k_container_home;
            for (int i = 0; i < tile_k_s.Length; i++)
            {
                tile_k_s[i].ri.color = new Color(1f, 1f, 1f, 0f);
                tile_k_s[i].i.color = new Color(1f, 1f, 1f, 0f);
            }

            cam_go.SetActive(false);
            share_go.SetActive(false);
        }

        // After a share attempt, the gap after the next ad becomes 1000 s, and the prompt is not
        // offered again this session. Unlike in shareClick, this setting is not saved.
        interstitial_interval = 1000f;
        show_post_msg = false;
    }

    // Use this for initialization
    void Awake()
    {
    }

    void levelClick(int i)
    {
        // Closes the menu view and its record text, then loads the level's saved state before
        // building its current puzzle.
        menu_panel_go.SetActive(false);
        do_show_level_best = false;
        level_high_t.text = "Select Level";
        level_high_go.SetActive(false);

        progress_pct = PlayerPrefs.GetFloat("progress_pct[" + i + "]", 0f);

        // A stored progress of 1 or more means Finished completed this level. Opening it again
        // deletes its three keys and restarts at puzzle 0 with nothing banked.
        if (progress_pct >= 1f)
        {
            PlayerPrefs.DeleteKey("progress_pct[" + i + "]");
            PlayerPrefs.DeleteKey("locked_score[" + i + "]");
            PlayerPrefs.DeleteKey("name_number[" + i + "]");
            progress_pct = 0f;
            locked_score = 0f;
            locked_score_t.text = "0";
            name_number = 0;
        }
        else
        {
            progress_pct = PlayerPrefs.GetFloat("progress_pct[" + i + "]");
            // Resumes a partly played level. The banked score and the puzzle position come from
            // the keys that Finished writes after each puzzle.
            locked_score = PlayerPrefs.GetFloat("locked_score[" + i + "]", 0f);
            locked_score_t.text = string.Empty + ((int)locked_score);
            name_number = PlayerPrefs.GetInt("name_number[" + i + "]", 0);
        }

        level = i;

        // -1 is a level with no server record.
        level_score_t.text = string.Empty + (level_record[i] == -1 ? 0 : level_record[i]);

        // All menu entries are hidden while playing. MoveCurtain reactivates the unlocked ones on
        // return.
        for (int j = 0; j < level_select.Length; j++)
        {
            level_select[j].SetActive(false);
        }

        main_canvas_go.SetActive(true);

        // BuildLevel reads level for the progress bar colour, so level must be set before this
        // call.
        BuildLevel(name_order[level][name_number]);

        // Fetches the per-puzzle bests of this level; the reply arrives through do_set_high_score.
        Net_Score_Pull(level);

        // FixedUpdate calls MoveCurtain(true) each step until the curtains are off screen.
        curtain_open = true;
        do_move_curtain = true;
    }

    void Submit()
    {
        // Submit freezes the puzzle and raises the flags of the scoring sequence that FixedUpdate
        // runs: tiles-left penalties, the all-tiles bonus, the long word bonus, a possible new
        // record banner, and the transfer into locked_score, ending in Finished.
        do_show_post_message = false;
        fb_go.SetActive(false);
        progress_bg_go.SetActive(true);
        progress_fg_go.SetActive(true);

        // All three buttons stay disabled until BuildLevel makes the next puzzle.
        submit_b.interactable = false;
        back_b.interactable = false;
        backall_b.interactable = false;
        do_set_locked_points_loop = true;

        do_set_locked_points_calc = true;

        do_tiles_left_loop = true;
        do_tiles_left_calc = true;

        // The leftover search restarts at tile 0 for each submit.
        do_tiles_left_next = 0;

        // Lets the final stage call Finished once; that stage clears the flag before calling.
        good_to_finish = true;

        // Snapshot of the score. total_points is animated separately, and after each animated step
        // it snaps back to this value.
        total_puzzle_points = (int)total_points;

        if (s.words != null)
        {
            for (int i = 0; i < s.words.Length; i++)
            {
                // Invalid words are undone: their tiles return home and count as down. As a
                // result, the tiles-left stage deducts their values and the all-tiles bonus is
                // lost.
                if (!s.words[i].valid)
                {
                    for (int j = 0; j < s.words[i].tiles.Length; j++)
                    {
                        tile_s[s.words[i].tiles[j]].up = false;
                        tile_go[s.words[i].tiles[j]].transform.position = tile_s[s.words[i].tiles[j]].origin_v3;
                        tile_s[s.words[i].tiles[j]].b.image.material = Resources.Load("Materials/black_material") as Material;
                    }
                }
            }
        }

        do_longest_word_loop = false;

        if (s.words != null)
        {
            for (int i = 0; i < s.words.Length; i++)
            {
                if (s.words[i].valid)
                {
                    // The long word stage only runs when at least one word is valid.
                    do_longest_word_loop = true;
                }
            }

            // The all-tiles bonus is assumed until a down tile with a letter is found below.
            do_tile_bonus_loop = true;
            do_tile_bonus_calc = true;

            for (int i = 0; i < tile_s.Length; i++)
            {
                // Placed tiles vanish from both tile sets. Any tile still down that is not a space
                // cancels the all-tiles bonus.
                if (tile_s[i].up)
                {
                    tile_go[i].SetActive(false);
                    tile_k_go[i].SetActive(false);
                }
                else
                {
                    if (tile_s[i].letter != " ")
                    {
                        do_tile_bonus_loop = false;
                    }
                }

            }

        }
    }

    void Finished()
    {
        // show_interstitial is raised once interstitial_timer has gone below zero. Showing the ad
        // starts the timer again from interstitial_interval, and a new one is requested right
        // after showing.
        if (show_interstitial)
        {
            show_interstitial = false;
            interstitial.Show();
            interstitial_timer = interstitial_interval;
            RequestInterstitial();
        }

        // Advances progress by one puzzle. With 24 entries, progress after the third puzzle is
        // 0.125, and the bar is 0.34 * 0.125 of the screen width.
        progress_pct += 1f / name_order[level].Length;

        // Last puzzle of the level: it stores progress 1 so that levelClick restarts the level
        // next time, banks the score, fills the menu bar, reports the level score to the server,
        // and returns to the menu.
        if (name_number == name_order[level].Length - 1)
        {
            progress_pct = 0f;
            PlayerPrefs.SetFloat("progress_pct[" + level + "]", 1f);
            PlayerPrefs.SetFloat("locked_score[" + level + "]", (int)locked_score);
            progress_bg_rt.sizeDelta = new Vector2(0f, Screen.height * 0.1f);
            level_progress_bg_rt[level].sizeDelta = new Vector2(CalcSizeWidth(800), CalcSizeHeight(100));

            level_record_ts[level].text = string.Empty + ((int)locked_score);
            level_final_score = (int)locked_score;
            level_final_level = level;

            Net_Level_Add(level, level_final_score);

            // The level after the one just finished becomes high_level unless a later one already
            // is, which unlocks its menu entry when the curtain closes.
            level++;
            high_level = Math.Max(high_level, level);
            PlayerPrefs.SetInt("high_level", high_level);

            name_number = 0;

            // The menu is reactivated, back_to_main makes FixedUpdate close the curtains, and
            // DestroyLevel removes the tiles.
            menu_go.SetActive(true);
            back_to_main = true;
            DestroyLevel();
        }
        else
        {
            // Otherwise, it builds the next puzzle of the same level and saves the position,
            // progress and banked score so that levelClick can resume here.
            name_number++;
            progress_bg_ri.color = clrs[level];
            progress_bg_rt.sizeDelta = new Vector2(Screen.width * 0.34f * progress_pct, Screen.height * 0.1f);
            DestroyLevel();
            BuildLevel(name_order[level][name_number]);
            PlayerPrefs.SetInt("name_number[" + level + "]", name_number);
            PlayerPrefs.SetFloat("progress_pct[" + level + "]", progress_pct);
            PlayerPrefs.SetFloat("locked_score[" + level + "]", locked_score);
            PlayerPrefs.SetFloat("level", level);
        }
    }

    void BuildLevel(int i)
    {

        // Builds one puzzle from names[i]. Callers run DestroyLevel before a rebuild, because the
        // fields are overwritten here and objects from an earlier build would otherwise stay in
        // the scene with no reference.
        tile_k_container = new GameObject();
        tile_k_container.name = "tile_k_container";
        tile_k_container.transform.SetParent(main_canvas_go.transform);

        tile_container = new GameObject();
        tile_container.name = "tile_container";
        tile_container.transform.SetParent(main_canvas_go.transform);

        // Makes FixedUpdate show the stored best of this puzzle.
        do_set_high_score = true;

        s_go = new GameObject();
        s_go.name = "solution";
        // A fresh solution component holds the typed text, its tile indexes and its words, for
        // this puzzle only.
        s = s_go.AddComponent<solution>();

        total_letters = 0;

        name_index = i;

        // All tile arrays have one slot per character, spaces included, so a tile's index equals
        // its character position.
        tile_k_go = new GameObject[names[name_index].Length];
        tile_k_s = new tile[names[name_index].Length];

        tile_go = new GameObject[names[name_index].Length];
        tile_s = new tile[names[name_index].Length];

        string[] name_s = names[name_index].Split(' ');

        // Finds the length of the longest word, for the row width rule below.
        int bigword = 0;
        for (int i_y = 0; i_y < name_s.Length; i_y++)
        {
            if (name_s[i_y].Length > bigword)
            {
                bigword = name_s[i_y].Length;
            }
        }
        // Row width is 7 by default, or the longest word's length if that is longer, or 8 when
        // every word fits in 7 but the name is over 15 characters. A name of two 5-letter words
        // stays at 7; a 9-letter word makes it 9.
        chars_per_line = 7;
        if (bigword > chars_per_line)
        {
            chars_per_line = bigword;
        }
        if (chars_per_line < 8)
        {
            if (names[name_index].Length > 15)
            {
                chars_per_line = 8;
            }
        }

        tile_width = Screen.width / chars_per_line * 0.9f;

        for (int i_j = 0; i_j < names[name_index].Length; i_j++)
        {

            // Backup tile: a wood background and a letter button, both at alpha 0, so it stays
            // invisible until ScreenCap shows it.
            tile_k_go[i_j] = new GameObject();
            tile_k_go[i_j].name = "tile_bkp~" + i_j;
            tile_k_s[i_j] = tile_k_go[i_j].AddComponent<tile>();

            tile_k_s[i_j].ri_go = new GameObject();
            tile_k_s[i_j].ri = tile_k_s[i_j].ri_go.AddComponent<RawImage>();
            tile_k_s[i_j].ri_go.GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(tile_width, tile_width * 1.33f);
            tile_k_s[i_j].ri.texture = Resources.Load("Textures/wood") as Texture;
            tile_k_s[i_j].ri.color = new Color(1f, 1f, 1f, 0f);
            tile_k_s[i_j].ri_go.transform.SetParent(tile_k_go[i_j].transform);

            tile_k_s[i_j].b_go = new GameObject();
            tile_k_s[i_j].b = tile_k_s[i_j].b_go.AddComponent<Button>();
            tile_k_s[i_j].i = tile_k_s[i_j].b_go.AddComponent<Image>();
            tile_k_s[i_j].i.color = new Color(1f, 1f, 1f, 0f);
            tile_k_s[i_j].rt = tile_k_s[i_j].b_go.GetComponentInChildren<RectTransform>();
            tile_k_s[i_j].rt.sizeDelta = new Vector2(tile_width, tile_width * 1.33f);
            tile_k_s[i_j].b_go.transform.SetParent(tile_k_go[i_j].transform);

            tile_k_s[i_j].slide_in_gap = Screen.width;
            tile_k_go[i_j].transform.SetParent(tile_k_container.transform);

            string letter_sprite = string.Empty;

            // Linear search of alpha for this character; no match leaves letter_sprite empty.
            for (int i_alpha = 0; i_alpha < alpha.Length; i_alpha++)
            {
                if (names[name_index][i_j].ToString().Equals(alpha[i_alpha]))
                {
                    letter_sprite = alpha_sprite[i_alpha];
                    break;
                }
            }

            tile_k_s[i_j].i.sprite = Resources.Load<Sprite>("Sprites/" + letter_sprite);
            tile_k_s[i_j].b.image = tile_k_s[i_j].i;
            // Both tile sets start with the black material. CheckWord results switch played tiles
            // between red and black.
            tile_k_s[i_j].b.image.material = Resources.Load("Materials/black_material") as Material;

            tile_k_s[i_j].up = false;
            tile_k_s[i_j].letter = names[name_index][i_j].ToString();

            tile_go[i_j] = new GameObject();
            tile_go[i_j].name = "tile~" + i_j;
            tile_s[i_j] = tile_go[i_j].AddComponent<tile>();

            tile_s[i_j].ri_go = new GameObject();
            tile_s[i_j].ri = tile_s[i_j].ri_go.AddComponent<RawImage>();
            tile_s[i_j].ri_go.GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(tile_width, tile_width * 1.33f);
            tile_s[i_j].ri.texture = Resources.Load("Textures/wood") as Texture;
            tile_s[i_j].ri_go.transform.SetParent(tile_go[i_j].transform);

            tile_s[i_j].b_go = new GameObject();
            tile_s[i_j].b = tile_s[i_j].b_go.AddComponent<Button>();
            // Each playable tile carries a tile_button whose n is its character index and whose m
            // is this component.
            tile_s[i_j].t_b = tile_s[i_j].b_go.AddComponent<tile_button>();
            tile_s[i_j].i = tile_s[i_j].b_go.AddComponent<Image>();

            tile_s[i_j].rt = tile_s[i_j].b_go.GetComponentInChildren<RectTransform>();
            tile_s[i_j].rt.sizeDelta = new Vector2(tile_width, tile_width * 1.33f);
            tile_s[i_j].b_go.transform.SetParent(tile_go[i_j].transform);

            tile_s[i_j].slide_in_gap = Screen.width;
            tile_go[i_j].transform.SetParent(tile_container.transform);

            tile_s[i_j].i.sprite = Resources.Load<Sprite>("Sprites/" + letter_sprite);
            tile_s[i_j].b.image = tile_s[i_j].i;
            tile_s[i_j].b.image.material = Resources.Load("Materials/black_material") as Material;

            tile_s[i_j].t_b.m = this;
            tile_s[i_j].t_b.n = i_j;

            tile_s[i_j].up = false;
            tile_s[i_j].letter = names[name_index][i_j].ToString();

            // Spaces get tiles too, kept inactive so the indexes line up. Only other characters
            // count towards total_letters.
            if (names[name_index][i_j].ToString().Equals(" "))
            {

                tile_go[i_j].SetActive(false);
                tile_k_go[i_j].SetActive(false);

            }
            else
            {

                total_letters++;

            }

        }

        // The bottom rows start at 44% of the screen height. level_built is still false, so this
        // layout records every tile's origin_v3.
        SetBottomTiles(SetTileLines(names[name_index]), Screen.height * 0.44f);

        level_built = true;

        // The buttons are re-enabled here after Submit disabled them.
        submit_b.interactable = true;
        back_b.interactable = true;
        backall_b.interactable = true;

        progress_bg_ri.color = clrs[level];
        // Redraws the progress bar for the open level, so callers must set level and progress_pct
        // first.
        progress_bg_rt.sizeDelta = new Vector2(Screen.width * 0.34f * progress_pct, Screen.height * 0.1f);

    }

    void DestroyLevel()
    {
        // Destroy takes effect at the end of the frame. tile_go, tile_s and s still point to the
        // destroyed objects until the next BuildLevel.
        Destroy(tile_container);
        Destroy(tile_k_container);
        Destroy(s_go);
        // Resetting level_built makes the next BuildLevel layout record the tile origins again.
        current_line = 0;
        chars_in_line = 0;
        level_built = false;
    }

    List<int[]> SetTileLines(string full_name)
    {

        // Splits the name into rows of character indexes, using -1 for a space kept inside a row.
        // At each space it looks ahead at the next word; if the characters counted so far plus
        // that word exceed chars_per_line, the row closes and the space is dropped. With 7 per
        // line, "ab cdefg hi" gives rows [0,1], [3..7] and [9,10], because 3 + 5 and 6 + 2 are
        // both over 7.
        int chars_per_line_count = 0;
        bool make_list = false;
        List<int> up_tiles_in_line = new List<int>();

        List<int[]> output_list = new List<int[]>();

        for (int j = 0; j < full_name.Length; j++)
        {

            chars_per_line_count++;

            if (char.IsWhiteSpace(full_name[j]))
            {
                int i_chars_to_space = 0;
                // Counts letters up to the next space; setting k past the end ends the loop.
                for (int k = j + 1; k < full_name.Length; k++)
                {
                    if (!char.IsWhiteSpace(full_name[k]))
                    {
                        i_chars_to_space++;
                    }
                    else
                    {
                        k = full_name.Length + 1;
                    }
                }

                // The running count includes the current space, so a row plus its next word must
                // fit within chars_per_line.
                if (chars_per_line_count + i_chars_to_space > chars_per_line)
                {
                    make_list = true;
                }
                else
                {
                    up_tiles_in_line.Add(-1);
                }

            }
            else
            {
                // The final row is written only when the last character is a letter, so a name
                // ending in a space would leave its last row out of the result. Comparing against
                // tile_go.Length assumes the argument is names[name_index].
                if (j == tile_go.Length - 1)
                {
                    up_tiles_in_line.Add(j);
                    make_list = true;
                }
                else
                {
                    up_tiles_in_line.Add(j);
                }
            }

            if (make_list)
            {

                chars_per_line_count = 0;
                make_list = false;

                int[] copy_array = new int[up_tiles_in_line.Count];

                for (int k = 0; k < copy_array.Length; k++)
                {
                    copy_array[k] = up_tiles_in_line[k];
                }

                output_list.Add(copy_array);
                up_tiles_in_line = new List<int>();
            }
        }

        // SetBottomTiles reads this row count to decide whether to raise the rows.
        number_of_lines = output_list.Count;

        return output_list;
    }

    List<int[]> SetSolutionLines(string text)
    {

        // Wraps s.tiles into rows of at most chars_per_line entries. When a row overflows, it is
        // cut at its last space, the entries after that space move to the next row, and the space
        // itself is dropped. With 7 per line and tiles a b _ c d e f, adding g gives the row [a b]
        // and a new row [c d e f g].
        List<int[]> lines_list = new List<int[]>();

        List<int> tmp_list = new List<int>();

        chars_in_line = 0;

        for (int j = 0; j < s.tiles.Count; j++)
        {
            chars_in_line++;

            if (chars_in_line <= chars_per_line)
            {
                tmp_list.Add(s.tiles[j]);
            }
            else
            {
                chars_break = tmp_list.Count;

                // The search stops before index 0. If no space is found, chars_break stays at the
                // row length, the full row is kept, and the next row starts with just the current
                // tile.
                for (int k = chars_break - 1; k > 0; k--)
                {
                    if (tmp_list[k] == -1)
                    {
                        chars_break = k;
                        break;
                    }
                }

                int[] new_array = new int[chars_break];

                for (int k = 0; k < new_array.Length; k++)
                {
                    new_array[k] = tmp_list[k];
                }

                lines_list.Add(new_array);

                List<int> tmp_list2 = new List<int>();

                for (int k = chars_break + 1; k < tmp_list.Count; k++)
                {
                    tmp_list2.Add(tmp_list[k]);
                }

                tmp_list = new List<int>();

                for (int k = 0; k < tmp_list2.Count; k++)
                {
                    tmp_list.Add(tmp_list2[k]);
                }
                tmp_list.Add(s.tiles[j]);

                chars_in_line = tmp_list.Count;
            }
        }

        // Whatever is left becomes the last row, so the result always has at least one row, which
        // is empty when s.tiles is empty.
        int[] last_array = new int[tmp_list.Count];

        for (int k = 0; k < last_array.Length; k++)
        {
            last_array[k] = tmp_list[k];
        }

        lines_list.Add(last_array);

        return lines_list;
    }

    public void buttonClick(int i)
    {
        // Handles one input: -2 deletes, a value above -1 appends that tile's character, and
        // anything else appends a space. Every input hides the share prompt and resets the flags
        // of the previous input.
        do_show_post_message = false;
        do_update_lines = false;
        do_remove_chars = false;
        first_char_remove = true;

        if (i == -2)
        {
            // Delete first turns the last word black if it was marked invalid, then lets
            // FixedUpdate remove the first character immediately.
            if (s.text.Length > 0)
            {

                if (s.words != null)
                {
                    if (!s.words[s.words.Length - 1].valid)
                    {
                        for (int j = 0; j < s.words[s.words.Length - 1].tiles.Length; j++)
                        {
                            tile_s[s.words[s.words.Length - 1].tiles[j]].b.image.material = Resources.Load("Materials/black_material") as Material;
                        }
                    }
                }

                do_remove_chars_wait = 0f;
                do_remove_chars = true;

            }

        }
        else
        {
            if (i > -1)
            {

                used_letters++;

                // The character comes from the puzzle text at the tile's index, so a tile adds the
                // same character it was built from.
                s.text += names[name_index][i];

                do_update_lines = true;

                float_multiply_text_if_a_word = true;

            }
            else
            {

                // A space is added only when the previous input was not a space (last_i is not
                // -1), some text exists, and the text does not already end in a space. So no word
                // ever starts empty.
                if (last_i != -1 && s.text.Length > 0)
                {
                    if (s.text[s.text.Length - 1].ToString() != " ")
                    {
                        s.text += " ";
                        do_update_lines = true;
                    }
                }

            }
        }

        // Remembered for the space rule above.
        last_i = i;

        if (do_update_lines)
        {
            // The running check reads s.words and the tiles, so it must end before they are
            // replaced.
            WaitForCheckWord();

            // s.tiles runs parallel to s.text: one entry per character, with -1 for a space.
            s.tiles.Add(i);

            // Counts the letter entries in s.tiles.
            tile_letters_used = 0;

            for (int j = 0; j < s.tiles.Count; j++)
            {
                if (s.tiles[j] != -1)
                {
                    tile_letters_used++;
                }
            }

            // Rebuilds s.words from the new text; the check started below reads them.
            StringToWords();

            // Submit stays off until FixedUpdate applies go_set_points from the check.
            submit_b.interactable = false;

            // The solution rows are laid out from 85% of screen height downwards. This comes
            // before the check, which reads which tiles are up.
            SetTiles(SetSolutionLines(s.text), Screen.height * 0.85f);

            // One new thread per keystroke, started once the last one has ended. Results come back
            // through flags read in FixedUpdate.
            check_thread = new Thread(CheckWord);
            check_thread.Start();
        }
    }

    public void buttonClickEnd()
    {
        // Stops the repeating delete when the delete button is released.
        do_remove_chars = false;
    }

    void shareClick()
    {
        // Tapping the prompt hides it for good, with the choice saved to preferences. It also
        // brings the spacebar back and shortens the gap after the next ad to 60 s.
        print("shareClick");

        show_post_msg = false;

        PlayerPrefs.SetInt("show_post_msg", 0);

        post_msg_bg_go.SetActive(false);
        spacebar_go.SetActive(true);

        interstitial_interval = 60f;
    }

    /// <summary>
    /// Rebuilds the same puzzle, which discards the typed text, its points and the solution object.
    /// </summary>
    void buttonReset()
    {
        // Joins the check thread before the solution it reads is destroyed. total_points goes to
        // 0, and go_set_points_ui counts the shown score down to it.
        WaitForCheckWord();
        total_points = 0;
        go_set_points_ui = true;
        DestroyLevel();
        BuildLevel(name_order[level][name_number]);
    }

    /// <summary>
    /// Waits for the running word check, then drops the flags that it raised and FixedUpdate has
    /// not applied yet, so the words that it read can be replaced.
    /// </summary>
    void WaitForCheckWord()
    {
        if (check_thread != null)
        {
            check_thread.Join();
        }

        change_tile_color = false;
        word_to_change = 0;
        do_set_post = false;
        go_set_points = false;
    }

    void CheckWord()
    {

        // Runs on check_thread. It only writes fields and word flags; every scene change it asks
        // for is applied by FixedUpdate. Its results are each word's valid flag, one recolor
        // request, and enable_post.
        checking_word = true;

        word_is_valid = new bool[s.words.Length];

        for (int i = 0; i < s.words.Length; i++)
        {

            int wordtree_bucket = 0;

            if (s.words.Length > 0)
            {

                // Chooses the word list by the word's first letter; a first character outside
                // alpha falls to bucket 0.
                for (int j = 0; j < alpha.Length; j++)
                {

                    if (s.words[i].text[0].ToString() == alpha[j])
                    {
                        wordtree_bucket = j;
                        break;
                    }

                }

                s.words[i].valid = false;

                // Linear search for an exact match in that bucket.
                for (int j = 0; j < wordtree.list[wordtree_bucket].Length; j++)
                {
                    if (s.words[i].text == wordtree.list[wordtree_bucket][j])
                    {
                        s.words[i].valid = true;
                        break;
                    }
                }

                // Red is requested for an invalid word and black for a valid one. A later word
                // overwrites the request of an earlier one.
                if (!s.words[i].valid)
                {
                    change_tile_color = true;
                    change_tile_color_to = 0;
                    word_to_change = i;
                }
                else
                {
                    change_tile_color = true;
                    change_tile_color_to = 1;
                    word_to_change = i;
                }
            }
        }

        enable_post = true;

        bool no_tiles_left = true;

        // enable_post needs every non-space tile to be up, and then every word to be valid.
        for (int j = 0; j < tile_s.Length; j++)
        {
            if (!tile_s[j].up && tile_s[j].letter != " ")
            {
                no_tiles_left = false;
                break;
            }
        }

        if (no_tiles_left)
        {

            for (int j = 0; j < s.words.Length; j++)
            {
                if (!s.words[j].valid)
                {
                    enable_post = false;
                    break;
                }
            }
        }
        else
        {
            enable_post = false;
        }

        // Raised last, after every result above has been written.
        do_set_post = true;

        go_set_points = true;
    }

    void SetTiles(List<int[]> lines, float y_base)
    {

        // Places the typed rows from y_base downwards, 1.5 tile widths apart, each centered on
        // center using tile_width only. For a row of 3 with tile_width 138.6 on a 1080-wide
        // screen, start_pos is 332.1 and the tile centers are 401.4, 542 and 682.6 with the
        // 2-pixel gap.
        up_tiles = new List<int>();

        for (int j = 0; j < lines.Count; j++)
        {

            int tiles_to_update_in_line = lines[j].Length;

            float start_pos = center - (tiles_to_update_in_line * tile_width / 2);

            for (int k = 0; k < lines[j].Length; k++)
            {

                up_tiles.Add(lines[j][k]);

                if (lines[j][k] != -1)
                {
                    tile_go[lines[j][k]].transform.position = new Vector3(start_pos + tile_width / 2 + (k * (tile_width + tile_gap)), y_base - j * tile_width * 1.5f, 0f);

                    // After BuildLevel, every tile placed here is marked up; SetBottomTiles has
                    // already recorded the origins.
                    if (!level_built)
                    {
                        tile_s[lines[j][k]].origin_v3 = tile_go[lines[j][k]].transform.position;
                        tile_s[lines[j][k]].up = false;
                    }
                    else
                    {
                        tile_s[lines[j][k]].up = true;
                    }
                }
            }
        }

        // Tiles left out, such as one just deleted, go back to their origin, turn black and count
        // as down.
        for (int j = 0; j < tile_go.Length; j++)
        {
            if (!up_tiles.Contains(j))
            {
                tile_go[j].transform.position = tile_s[j].origin_v3;
                tile_s[j].b.image.material = Resources.Load("Materials/black_material") as Material;
                tile_s[j].up = false;
            }
        }
    }

    void SetBottomTiles(List<int[]> lines, float y_base)
    {
        // Lays out the whole name as bottom rows for both tile sets at the same positions. With
        // more than two rows the base rises by one tile height plus the gap, which is 138.6 * 1.33
        // + 2 ≈ 186.3 pixels on a 1080-wide screen with 7 per line.
        if (number_of_lines > 2)
        {
            y_base += (tile_width * 1.33f) + (tile_gap);
        }

        up_tiles = new List<int>();

        for (int j = 0; j < lines.Count; j++)
        {

            int tiles_to_update_in_line = lines[j].Length;

            float start_pos = center - (tiles_to_update_in_line * tile_width / 2);

            for (int k = 0; k < lines[j].Length; k++)
            {

                up_tiles.Add(lines[j][k]);

                if (lines[j][k] != -1)
                {

                    Transform t = tile_k_go[lines[j][k]].transform;

                    Vector3 v = new Vector3(start_pos + tile_width / 2 + (k * (tile_width + tile_gap)), y_base - j * tile_width * 1.5f, 0f);

                    tile_go[lines[j][k]].transform.position = v;
                    t.position = v;

                    if (!level_built)
                    {
                        tile_s[lines[j][k]].origin_v3 = tile_go[lines[j][k]].transform.position;
                        tile_s[lines[j][k]].up = false;
                    }
                    else
                    {
                        tile_s[lines[j][k]].up = true;
                    }
                }
            }
        }

        // Space tiles never appear in the rows, so this loop resets them on both tile sets.
        for (int j = 0; j < tile_go.Length; j++)
        {
            if (!up_tiles.Contains(j))
            {
                tile_k_go[j].transform.position = tile_s[j].origin_v3;
                tile_k_s[j].b.image.material = Resources.Load("Materials/black_material") as Material;
                tile_k_s[j].up = false;

                tile_go[j].transform.position = tile_s[j].origin_v3;
                tile_s[j].b.image.material = Resources.Load("Materials/black_material") as Material;
                tile_s[j].up = false;
            }
        }
    }

    void StringToWords()
    {

        // Splits the text at spaces into word objects holding their text and tile indexes. A
        // trailing space leaves an empty last piece from Split, which is dropped. For example,
        // text "ab c" with tiles [4,5,-1,7] gives "ab" with [4,5] and "c" with [7].
        string[] word_strings = s.text.Split(' ');

        // Callers only run this with non-empty text, because it reads the last character.
        if (s.text[s.text.Length - 1].ToString() == " ")
        {
            s.words = new word[word_strings.Length - 1];
        }
        else
        {
            s.words = new word[word_strings.Length];
        }

        int j = 0;

        // j walks s.text and s.tiles together. Each word collects letters until it reaches a -1,
        // which j skips, and l = 1000 ends the inner loop.
        for (int i = 0; i < s.words.Length; i++)
        {

            // Each word is a new GameObject under s_go. Words from earlier calls stay under s_go
            // until DestroyLevel removes s_go with all of them.
            GameObject g = new GameObject();
            g.transform.SetParent(s_go.transform);

            s.words[i] = g.AddComponent<word>();
            s.words[i].tiles = new int[word_strings[i].Length];

            int k = 0;

            for (int l = j; l < s.tiles.Count; l++)
            {
                if (s.tiles[l] != -1)
                {
                    s.words[i].text += s.text[j];
                    s.words[i].tiles[k] = s.tiles[l];
                    j++;
                    k++;
                }
                else
                {
                    j++;
                    l = 1000;
                }
            }
        }

    }

    void SetPoints()
    {

        // Recomputes total_points from scratch as the letter values of valid words, with invalid
        // words set to 0 points. A valid "cab" and an invalid "xq" give 7. The shown score then
        // counts toward the new total.
        total_points = 0;

        for (int i = 0; i < s.words.Length; i++)
        {
            this_points = 0;
            if (s.words[i].valid)
            {
                for (int j = 0; j < s.words[i].text.Length; j++)
                {
                    for (int k = 0; k < alpha.Length; k++)
                    {
                        if (s.words[i].text[j].ToString() == alpha[k])
                        {
                            this_points += alpha_values[k];
                        }
                    }
                }

            }
            s.words[i].points = (int)this_points;
            total_points += this_points;
        }

        go_set_points_ui = true;

    }

    // Post to Facebook
    const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";

    void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string descriptionParameter, string pictureParameter, string redirectParameter)
    {
        // Opens the feed dialog in the browser, with each argument URL-escaped into its query
        // parameter.
        Application.OpenURL(FACEBOOK_URL +
            "?app_id=" + FACEBOOK_APP_ID +
            "&link=" + WWW.EscapeURL(linkParameter) +
            "&name=" + WWW.EscapeURL(nameParameter) +
            "&caption=" + WWW.EscapeURL(captionParameter) +
            "&description=" + WWW.EscapeURL(descriptionParameter) +
            "&source=" + WWW.EscapeURL(pictureParameter) +
            "&redirect_uri=" + WWW.EscapeURL(redirectParameter));
    }

    void FixedUpdate()
    {
        // Main-thread loop that applies the flags set by input handlers, the check thread, the
        // network workers and the upload coroutine, then runs one step of each animation and of
        // the submit sequence. The sequence's stages are chosen by nested flag checks, so only one
        // stage advances per step.
        if (do_remove_chars)
        {
            // Held delete: the first removal happens at once, the second after 0.5 s and the rest
            // every 0.1 s, until the text is empty or buttonClickEnd clears do_remove_chars.
            if (do_remove_chars_wait <= 0f)
            {
                // The check reads s.words, so it must end before the text and tiles shrink.
                WaitForCheckWord();

                used_letters--;
                s.text = s.text.Substring(0, s.text.Length - 1);
                s.tiles.RemoveAt(s.tiles.Count - 1);

                // Laid out before the check, which reads which tiles are up.
                SetTiles(SetSolutionLines(s.text), Screen.height * 0.85f);

                if (s.text.Length > 0)
                {
                    StringToWords();

                    submit_b.interactable = false;

                    check_thread = new Thread(CheckWord);
                    check_thread.Start();
                }
                else
                {
                    // With nothing typed, no check runs, so points are recomputed directly.
                    go_set_points = true;
                }

                if (s.text.Length > 0)
                {
                    if (first_char_remove)
                    {
                        first_char_remove = false;
                        do_remove_chars_wait = 0.5f;
                    }
                    else
                    {
                        do_remove_chars_wait = 0.1f;
                    }
                }
                else
                {
                    do_remove_chars = false;
                }
            }
            else
            {
                do_remove_chars_wait -= Time.deltaTime;
            }
        }

        // Set after the screenshot upload returns. The share dialog opens if the image was
        // uploaded, then the tiles, camera and share panel are put back as in the error path of
        // fbClick.
        if (do_send_to_post)
        {
            do_send_to_post = false;
            if (share_uploaded)
            {
                ShareToFacebook("https://www.lorlavex.example/celeb_uploads/" + screenCapNameImg + ".html", "Celebrity Name Scramble", string.Empty, string.Empty, "https://www.lorlavex.example/celeb_uploads/" + screenCapNameImg, "https://www.lorlavex.example/celeb_to_play.html");
            }

            tile_container.transform.SetParent(main_canvas_go.transform);
            tile_k_container.transform.SetParent(main_canvas_go.transform);
            tile_container.transform.position = tile_container_home;
            tile_k_container.transform.position = tile_k_container_home;
            for( int i = 0; i < tile_k_s.Length; i++)
            {
                tile_k_s[i].ri.color = new Color(1f, 1f, 1f, 0f);
                tile_k_s[i].i.color = new Color(1f, 1f, 1f, 0f);
            }

            cam_go.SetActive(false);
            share_go.SetActive(false);
        }

        // The flag stays raised until Finished shows an ad and resets the timer.
        if (interstitial_timer < 0f)
        {
            show_interstitial = true;
        }
        else
        {
            interstitial_timer -= Time.deltaTime;
        }

        // Raised by BuildLevel and by ScorePull. A stored value of 0 or -1 shows no best.
        if (do_set_high_score)
        {
            do_set_high_score = false;
            if (level_scores[name_number] > 0)
            {
                word_score_t.text = "BEST: " + level_scores[name_number];
            }
            else
            {
                word_score_t.text = string.Empty;
            }

        }

        // Raised by LevelPull once the reply has been parsed.
        if (do_set_record)
        {
            do_set_record = false;
            for (int i = 0; i < name_order.Length; i++)
            {
                // 0 and -1 (no server record) show no best.
                if (level_record[i] != 0 && level_record[i] != -1)
                {
                    level_select_t[i].text = "best";
                    level_record_t[i].text = string.Empty + level_record[i];
                }
                else
                {
                    level_select_t[i].text = string.Empty;
                }
            }

        }

        // Applies CheckWord's recolor request to the tiles of word_to_change: red for invalid,
        // black for valid.
        if (change_tile_color)
        {
            change_tile_color = false;
            if (change_tile_color_to == 0)
            {
                for (int i = 0; i < s.words[word_to_change].text.Length; i++)
                {
                    tile_s[s.words[word_to_change].tiles[i]].b.image.material = Resources.Load("Materials/red_material") as Material;
                }
            }
            else
            {
                for (int i = 0; i < s.words[word_to_change].text.Length; i++)
                {
                    tile_s[s.words[word_to_change].tiles[i]].b.image.material = Resources.Load("Materials/black_material") as Material;
                }
            }
        }

        // A full valid phrase shows the post button in place of the progress bar. The share prompt
        // also appears, once per phrase, while show_post_msg is still set.
        if (do_set_post)
        {
            do_set_post = false;
            if (enable_post)
            {
                if (!did_show_post_message && show_post_msg)
                {
                    did_show_post_message = true;
                    do_show_post_message = true;
                    post_msg_bg_go.SetActive(true);
                    spacebar_go.SetActive(false);
                }

                fb_go.SetActive(true);
                progress_bg_go.SetActive(false);
                progress_fg_go.SetActive(false);
            }
            else
            {
                fb_go.SetActive(false);
            }
        }

        // The arrow bobs while the prompt is wanted. When an input clears the flag, the prompt
        // goes away and the spacebar returns.
        if (do_show_post_message)
        {
            MovePostMessage();
        }
        else
        {
            if (did_show_post_message)
            {
                did_show_post_message = false;
                post_msg_bg_go.SetActive(false);
                spacebar_go.SetActive(true);

            }
        }

        // Re-enables submit once a check is done, and rescores.
        if (go_set_points)
        {
            go_set_points = false;
            submit_b.interactable = true;
            SetPoints();
        }

        // The shown score moves one point per step, so going from 0 to 7 takes 7 steps.
        if (go_set_points_ui)
        {
            if (Mathf.Abs(total_points - points_ui) != 0)
            {
                if (total_points > points_ui)
                {
                    points_ui++;
                }
                else
                {
                    points_ui--;
                }
            }
            else
            {
                go_set_points_ui = false;
            }

            score_t.text = string.Empty + points_ui;
        }

        if (do_move_word_score)
        {
            MoveWordScore();
        }

        if (do_move_curtain)
        {
            MoveCurtain(curtain_open);
        }

        // Submit sequence, first stage: each leftover letter tile in turn is hidden, its value
        // floats up as "-n", and the value is taken off the score.
        if (do_tiles_left_loop)
        {
            if (do_tiles_left_calc)
            {
                do_tiles_left_calc = false;

                // Scans from do_tiles_left_next for the next tile that is down and not a space. A
                // leftover "q", for example, costs 10, removed at 10 / 15 ≈ 0.67 per step.
                for (int i = do_tiles_left_next; i < tile_s.Length; i++)
                {
                    if (!tile_s[i].up && tile_s[i].letter != " ")
                    {
                        do_tiles_left_found = true;
                        do_tiles_left_next = i + 1;

                        for (int x = 0; x < alpha_values.Length; x++)
                        {
                            if (tile_s[i].letter == alpha[x])
                            {
                                points_to_remove = alpha_values[x];
                                total_puzzle_points -= alpha_values[x];
                                points_to_remove_increments = points_to_remove / 15f;
                                tile_score_t.text = "-" + alpha_values[x];
                                break;
                            }
                        }

                        do_move_tile_score = true;
                        tile_score_go.transform.position = tile_go[i].transform.position;
                        tile_go[i].SetActive(false);
                        tile_k_go[i].SetActive(false);
                        break;
                    }
                }
            }

            // When a step would overshoot, total_points snaps to total_puzzle_points, which
            // already includes the deduction. The next step then searches for the next leftover
            // tile.
            if (do_tiles_left_found)
            {
                if (points_to_remove >= 0f)
                {
                    if (points_to_remove_increments > points_to_remove)
                    {
                        points_to_remove = -1f;
                        total_points = total_puzzle_points;
                    }
                    else
                    {
                        points_to_remove -= points_to_remove_increments;
                        total_points -= points_to_remove_increments;
                    }

                    score_t.text = string.Empty + ((int)total_points);
                }

                if (points_to_remove <= 0f)
                {
                    do_tiles_left_calc = true;
                }

                // MoveTileScore clears do_tiles_left_found when the text reaches 75% of the screen
                // height.
                MoveTileScore();
            }
            else
            {
                // With no leftover tile found, this stage ends. If the all-tiles bonus is pending,
                // the next step goes to it; otherwise the long word stage starts when any word is
                // valid.
                do_tiles_left_loop = false;
                locked_score_t.color = Color.white;
                if (!do_tile_bonus_loop && do_longest_word_loop)
                {
                    do_word_bonus_wait = 0.5f;
                    do_long_word_check = true;

                }
            }
        }
        else
        {
            if (do_tile_bonus_loop)
            {

                if (do_tile_bonus_calc)
                {
                    do_tile_bonus_calc = false;

                    do_tile_bonus_wait = 0.5f;
                    wait = 1f;
                    do_move_tile_bonus = true;

                    tile_bonus_go.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.6f, 0f);
                    tile_bonus_go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                    // The bonus equals tile_go.Length, which counts spaces: an 11-character name
                    // with two spaces gives +11, added in 20 steps of 0.55.
                    do_tile_bonus_amt = tile_go.Length;

                    total_puzzle_points += (int)do_tile_bonus_amt;

                    do_tile_bonus_amt_increment = do_tile_bonus_amt / 20f;

                    tile_bonus_t.text = "Used All\r\nTiles +" + do_tile_bonus_amt;

                    do_move_tile_bonus = true;
                }
                else
                {
                    // For 0.5 s the banner grows by 10% per step; then it is fixed at scale 1.5
                    // and the bonus is counted in.
                    if (do_tile_bonus_wait > 0f)
                    {
                        do_tile_bonus_wait -= Time.deltaTime;
                        if (do_tile_bonus_wait <= 0f)
                        {
                            tile_bonus_go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                        }
                        else
                        {
                            tile_bonus_go.transform.localScale = tile_bonus_go.transform.localScale * 1.1f;

                        }
                    }
                    else
                    {
                        if (do_tile_bonus_amt >= 0f)
                        {
                            if (do_tile_bonus_amt_increment > do_tile_bonus_amt)
                            {
                                do_tile_bonus_amt = -1f;
                                total_points = total_puzzle_points;
                            }
                            else
                            {
                                total_points += do_tile_bonus_amt_increment;
                                do_tile_bonus_amt -= do_tile_bonus_amt_increment;
                            }

                            score_t.text = string.Empty + ((int)total_points);
                        }
                    }


                    MoveTileBonus();

                    // When MoveTileBonus finishes the fade, the long word stage starts.
                    if (!do_move_tile_bonus)
                    {
                        do_longest_word_loop = true;
                        do_word_bonus_wait = 0.5f;
                        do_long_word_check = true;
                    }
                }


            }
            else
            {
                if (do_longest_word_loop)
                {
                    if (do_long_word_check)
                    {
                        do_long_word_check = false;

                        // Takes the longest valid word; the first one wins a tie. The bonus equals
                        // its length and counts down over 15 steps.
                        int i = 0;
                        int length = 0;
                        for (int j = 0; j < s.words.Length; j++)
                        {
                            if (s.words[j].valid && s.words[j].text.Length > length)
                            {
                                i = j;
                                length = s.words[j].text.Length;
                            }
                        }

                        do_long_word_bonus = s.words[i].text.Length;

                        total_puzzle_points += (int)do_long_word_bonus;

                        do_long_word_bonus_increment = do_long_word_bonus / 15f;

                        tile_bonus_t.color = new Color(1f, 1f, 1f, 1f);

                        tile_bonus_go.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.6f, 0f);

                        tile_bonus_go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                        tile_bonus_t.text = "Long Word\r\nBonus +" + do_long_word_bonus;

                        do_move_long_word_bonus = true;

                        do_word_bonus_wait = 0.35f;

                        // A score above the puzzle's stored best is sent to the server, and the
                        // new record stage is enabled. ScoreAdd clears that stage when the server
                        // does not confirm, and raises do_set_new_best when it does.
                        if (total_puzzle_points > level_scores[name_number])
                        {
                            Net_Score_Add(level, name_number, total_puzzle_points);
                            do_show_new_best_loop = true;
                        }
                        else
                        {
                            do_show_new_best_loop = false;
                        }

                    }
                    else
                    {
                        // Same grow-then-count pattern as the tile bonus. MoveWordBonus clears
                        // do_longest_word_loop after the fade, which moves the sequence on.
                        if (do_word_bonus_wait > 0f)
                        {
                            do_word_bonus_wait -= Time.deltaTime;
                            if (do_word_bonus_wait <= 0f)
                            {
                                tile_bonus_go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                            }
                            else
                            {
                                tile_bonus_go.transform.localScale = tile_bonus_go.transform.localScale * 1.1f;

                            }
                        }
                        else
                        {
                            if (do_long_word_bonus >= 0f)
                            {
                                if (do_long_word_bonus_increment > do_long_word_bonus)
                                {
                                    do_long_word_bonus = -1f;
                                    total_points = total_puzzle_points;
                                }
                                else
                                {
                                    total_points += do_long_word_bonus_increment;
                                    do_long_word_bonus -= do_long_word_bonus_increment;
                                }

                                score_t.text = string.Empty + ((int)total_points);
                            }
                        }

                        MoveWordBonus();
                    }


                }
                else
                {
                    // New record banner: when ScoreAdd raises do_set_new_best, the banner text is
                    // reset to the record and grows. MoveNewBest fades it each step and clears the
                    // loop flag once it has faded.
                    if (do_show_new_best_loop)
                    {
                        if (do_set_new_best)
                        {
                            do_set_new_best = false;

                            tile_bonus_t.color = new Color(1f, 1f, 1f, 1f);

                            tile_bonus_go.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.6f, 0f);

                            tile_bonus_go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                            tile_bonus_t.text = "New Record\r\n" + total_puzzle_points;

                            do_new_best_wait = 0.5f;
                        }

                        if (do_new_best_wait > 0f)
                        {
                            do_new_best_wait -= Time.deltaTime;
                            if (do_new_best_wait <= 0f)
                            {
                                tile_bonus_go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                            }
                            else
                            {
                                tile_bonus_go.transform.localScale = tile_bonus_go.transform.localScale * 1.1f;

                            }
                        }
                        MoveNewBest();
                    }
                    else
                    {
                        // Final stage: total_points is moved into locked_score in 15 steps.
                        // locked_score gets the full amount at once, while level_score_show
                        // carries the displayed value; a total of 30 moves 2 per step.
                        if (do_set_locked_points_loop)
                        {
                            if (do_set_locked_points_calc)
                            {
                                do_set_locked_points_calc = false;

                                points_increments = total_points / 15f;

                                level_score_show = locked_score;

                                locked_score += total_points;
                            }

                            // Negative totals run through the mirrored branch below. When the
                            // increment would overshoot, total_points becomes 0 and the next step
                            // writes the final texts.
                            if (total_points != 0)
                            {
                                if (points_increments > 0)
                                {
                                    if (points_increments > total_points)
                                    {
                                        total_points = 0;
                                    }
                                    else
                                    {
                                        total_points -= points_increments;
                                        level_score_show += points_increments;

                                        score_t.text = string.Empty + ((int)total_points);
                                        locked_score_t.text = string.Empty + ((int)level_score_show);

                                    }
                                }
                                else
                                {
                                    if (points_increments < 0)
                                    {
                                        if (points_increments < total_points)
                                        {
                                            total_points = 0;
                                        }
                                        else
                                        {
                                            total_points -= points_increments;
                                            level_score_show += points_increments;

                                            score_t.text = string.Empty + ((int)total_points);
                                            locked_score_t.text = string.Empty + ((int)level_score_show);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                do_set_locked_points_loop = false;

                                score_t.text = "0";
                                locked_score_t.text = string.Empty + locked_score;
                            }// wrap up level;
                        }
                        else
                        {
                            // Runs Finished once per Submit.
                            if (good_to_finish)
                            {
                                good_to_finish = false;
                                Finished();
                            }
                        }
                    }
                }
            }
        }


        // Set by Finished after the last puzzle of a level; MoveCurtain(false) clears it when the
        // curtains meet.
        if (back_to_main)
        {
            MoveCurtain(false);
        }

        // Raised by LevelAdd when the server reports a level record. The menu entry of that level
        // is then updated from level_final_score.
        if (do_show_level_best)
        {
            do_show_level_best = false;
            level_high_go.SetActive(true);
            level_high_t.text = "New Record";
            level_record[level_final_level] = level_final_score;
            level_select_t[level_final_level].text = "BEST";
            level_record_t[level_final_level].text = string.Empty + level_final_score;
        }

    }

    /// <summary>
    /// True while a level is opening. levelClick sets it, and FixedUpdate passes it to MoveCurtain
    /// while do_move_curtain is raised.
    /// </summary>
    bool curtain_open = true;
    void MoveCurtain(bool open)
    {
        // Opening: the left curtain tilts to 353° (that is, -7°) and the right to 7°, in 0.25°
        // steps, while both slide outwards by 1% of the width per step. They stop once the right
        // curtain passes 1.6 screen widths; from 0.6 that takes about 100 steps, about 2 s at
        // Unity's default 0.02 s fixed step.
        if (open)
        {
            h = curtain_l_go.transform.rotation.eulerAngles;

            // eulerAngles reports angles from 0 to 360, so a small tilt the other way reads near
            // 360. Starting at 359.75 moves the left curtain into that range.
            if (h.z == 0)
            {
                h.z = 359.75f;
            }
            else
            {
                if (h.z > 353f)
                {
                    h.z -= 0.25f;
                }
            }

            curtain_l_go.transform.rotation = Quaternion.Euler(h);

            h = curtain_l_go.transform.position;
            h.x -= Screen.width * 0.01f;
            curtain_l_go.transform.position = h;

            h = curtain_r_go.transform.rotation.eulerAngles;
            if (h.z < 7f)
            {
                h.z += 0.25f;
            }
            curtain_r_go.transform.rotation = Quaternion.Euler(h);

            h = curtain_r_go.transform.position;
            h.x += Screen.width * 0.01f;
            curtain_r_go.transform.position = h;

            if (curtain_r_go.transform.position.x > Screen.width * 1.6f)
            {
                do_move_curtain = false;
                menu_go.SetActive(false);

            }

        }
        else
        {
            // Closing: both curtains tilt back toward 0 and slide inward while the menu is shown.
            // When the right curtain passes below 0.6 screen widths, back_to_main clears and the
            // unlocked entries reappear.
            h = curtain_l_go.transform.rotation.eulerAngles;

            // At 359.75 or above, the next step would wrap past 360, so the angle is set to 0
            // directly.
            if (h.z >= 359.75f)
            {
                h.z = 0;
            }
            else
            {
                if (h.z > 0f)
                {
                    h.z += 0.25f;
                }
            }

            curtain_l_go.transform.rotation = Quaternion.Euler(h);

            h = curtain_l_go.transform.position;
            h.x += Screen.width * 0.01f;
            curtain_l_go.transform.position = h;

            h = curtain_r_go.transform.rotation.eulerAngles;
            if (h.z != 0f)
            {
                h.z -= 0.25f;
                // A right curtain angle that reads near 360 is caught by the check above 20 and
                // set to 0.
                if (h.z > 20f)
                {
                    h.z = 0;
                }
            }

            curtain_r_go.transform.rotation = Quaternion.Euler(h);

            h = curtain_r_go.transform.position;
            h.x -= Screen.width * 0.01f;
            curtain_r_go.transform.position = h;

            menu_panel_go.SetActive(true);

            level_high_go.transform.position = select_level_pos;
            level_high_go.SetActive(true);

            if (curtain_r_go.transform.position.x < Screen.width * 0.6f)
            {
                back_to_main = false;
                for (int i = 0; i < level_select.Length; i++)
                {
                    if (i <= high_level)
                    {
                        level_select[i].SetActive(true);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Lets the leftover stage search for its next tile; Submit and the end of each deduction set
    /// it.
    /// </summary>
    bool do_tiles_left_calc = true;

    void MoveTileScore()
    {
        // Raises the tile score text by 1% of the screen height per step. Above 75% it is parked
        // off screen at twice the height, and the leftover stage may move on.
        h = tile_score_go.transform.position;
        h.y += Screen.height * 0.01f;
        tile_score_go.transform.position = h;
        if (tile_score_go.transform.position.y > Screen.height * 0.75f)
        {
            h.y = Screen.height * 2;
            tile_score_go.transform.position = h;
            do_tiles_left_found = false;
        }
    }

    void MoveWordScore()
    {
        // Fades by 3% per step; from full alpha it drops below 0.1 after 76 steps, and is then set
        // to 0.
        word_score_t.color = new Color(1f, 1f, 1f, word_score_t.color.a * .97f);
        if (word_score_t.color.a < 0.1f)
        {
            do_move_word_score = false;
            word_score_t.color = new Color(1f, 1f, 1f, 0f);
        }
    }

    /// <summary>
    /// Grow time of the tile bonus banner; the stage sets it to 0.5 before use.
    /// </summary>
    float do_tile_bonus_wait = 2f;

    void MoveTileBonus()
    {

        // The shared wait timer holds the banner before the fade, and the fade then takes 76 steps
        // from full alpha to fall below 0.1. On finishing, the banner is parked far off screen at
        // full alpha, ready for the next stage.
        if (wait > 0f)
        {
            wait -= Time.deltaTime;
        }
        else
        {
            tile_bonus_t.color = new Color(1f, 1f, 1f, tile_bonus_t.color.a * 0.97f);
            if (tile_bonus_t.color.a < 0.1f)
            {
                wait = 1f;
                do_tile_bonus_loop = false; do_move_tile_bonus = false;
                tile_bonus_go.transform.position = new Vector3(10000f, 10000f, 0f);
                tile_bonus_t.color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }

    void MoveWordBonus()
    {

        // Same as MoveTileBonus, but it ends the long word stage by clearing do_longest_word_loop.
        if (wait > 0f)
        {
            wait -= Time.deltaTime;
        }
        else
        {
            tile_bonus_t.color = new Color(1f, 1f, 1f, tile_bonus_t.color.a * 0.97f);
            if (tile_bonus_t.color.a < 0.1f)
            {
                wait = 1f;
                do_longest_word_loop = false;
                tile_bonus_go.transform.position = new Vector3(10000f, 10000f, 0f);
                tile_bonus_t.color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }

    void MoveNewBest()
    {

        // Fades to below alpha 0.01, which takes about 152 steps, and leaves the banner in place.
        // The long word stage resets the banner's colour and position the next time it runs.
        if (wait > 0f)
        {
            wait -= Time.deltaTime;
        }
        else
        {
            tile_bonus_t.color = new Color(1f, 1f, 1f, tile_bonus_t.color.a * 0.97f);
            if (tile_bonus_t.color.a < 0.01f)
            {

                wait = 1f;
                do_show_new_best = false;
                do_show_new_best_loop = false;
            }
        }
    }

    void MovePostMessage()
    {
        // Moves the arrow by sin(angle) times 0.8% of the screen height each step, with the angle
        // growing 15° per step. The offsets over each 24-step cycle sum to zero, so the arrow
        // returns to where it started every 360°.
        post_msg_angle += 15f;
        rad = Mathf.Deg2Rad * post_msg_angle;
        addtl_y = Mathf.Sin(rad) * CalcSizeHeight(0.008f);
        arrow_pos = post_msg_a_go.GetComponentInChildren<RectTransform>().position;
        arrow_pos.y += addtl_y;
        post_msg_a_go.GetComponentInChildren<RectTransform>().position = arrow_pos;
    }

    /// <summary>
    /// Last input passed to buttonClick. Its start value of -1 blocks a space before any letter.
    /// </summary>
    int last_i = -1;

    int tile_letters_used = 100;
    /// <summary>
    /// Set by each buttonClick, so the first removal of a held delete is followed by the longer 0.5
    /// s wait.
    /// </summary>
    bool first_char_remove = true;

    float do_remove_chars_wait = 0.2f;

    /// <summary>
    /// Scratch vector used by MoveCurtain and MoveTileScore on the main thread.
    /// </summary>
    Vector3 h;

    /// <summary>
    /// Cleared for the session by fbClick and shareClick, and at start if the saved preference is
    /// 0.
    /// </summary>
    bool show_post_msg = true;

    bool back_to_main = false;

    /// <summary>
    /// These static flags are written from Worker threads, which as a nested class reach them
    /// without an instance, and they are read and cleared by FixedUpdate.
    /// </summary>
    public static bool do_set_record = false;

    /// <summary>
    /// Raised together with do_set_new_best by ScoreAdd, and cleared by MoveNewBest.
    /// </summary>
    public static bool do_show_new_best;
    public static bool do_set_new_best = false;
    public static bool do_show_new_best_loop = false;

    public static bool do_set_high_score;

    float post_msg_angle = 0f;
    float addtl_y;
    Vector2 arrow_pos;
    float rad;

    public static bool do_show_level_best;

    public void Net_Level_Pull()
    {
        // Each call makes its own Worker and its own thread, so the parameters of overlapping
        // requests do not mix; workerObject only holds the latest Worker.
        workerObject = new Worker();

        Thread workerThread = new Thread(workerObject.LevelPull);

        workerThread.Start();
    }

    public void Net_Level_Add(int level, int score)
    {

        // Reports a completed level's banked score; a reply containing "best" raises
        // do_show_level_best.
        workerObject = new Worker();
        workerObject.worker_level = level.ToString();
        workerObject.worker_score = score.ToString();


        Thread workerThread = new Thread(workerObject.LevelAdd);

        workerThread.Start();


    }

    public void Net_Score_Pull(int level)
    {

        // Fetches the per-puzzle bests for one level into level_scores.
        workerObject = new Worker();
        workerObject.worker_level = level.ToString();


        Thread workerThread = new Thread(workerObject.ScorePull);

        workerThread.Start();


    }

    public void Net_Score_Add(int level, int name_number, int score)
    {

        // Sends a puzzle score that beats the stored best; the reply decides whether the new
        // record banner shows.
        workerObject = new Worker();
        workerObject.worker_level = level.ToString();
        workerObject.worker_name_number = name_number.ToString();
        workerObject.worker_score = score.ToString();


        Thread workerThread = new Thread(workerObject.ScoreAdd);

        workerThread.Start();


    }

    public class Worker
    {
        /// <summary>
        /// Request parameters, sent as form fields. The Net_ methods fill the ones their request
        /// needs from int values.
        /// </summary>
        public string worker_level = string.Empty;
        public string worker_name_number = string.Empty;
        public string worker_score = string.Empty;

        public Worker()
        {

        }

        // The method will be called when the thread is started.
        public void LevelPull()
        {
            // Posts a form request and parses a reply made of index~value records separated by
            // "<>"; the piece after the last separator is skipped. For example, "0~120<>3~45<>"
            // sets level_record[0] to 120 and level_record[3] to 45, and all others stay -1.
            // Indexes at or past the array length are ignored.
            print("doing LevelPull");

            try
            {

                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("http://www.lorlavex.example:7880/celeb/svlt/level_pull_a");

                string postData = "level=" + worker_level;

                byte[] data = System.Text.Encoding.ASCII.GetBytes(postData);
                webRequest.Method = WebRequestMethods.Http.Post;
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = data.Length;

                using (var stream = webRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                // Assigns the process-wide certificate callback before the response is read.
                ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;

                // The try is the body of the using, so the response is disposed after parsing. A
                // parse error is caught there and leaves do_set_record down, while the values
                // parsed before it stay in the array.
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                try
                {

                    for (int i = 0; i < level_record.Length; i++)
                    {
                        level_record[i] = -1;
                    }

                    string rawresp = new StreamReader(webResponse.GetResponseStream()).ReadToEnd();

                    print("response " + rawresp);

                    string[] arr_by_nl = rawresp.Split(new[] { "<>" }, StringSplitOptions.None);

                    for (int i = 0; i < arr_by_nl.Length - 1; i++)
                    {

                        string[] arr_by_pipe = arr_by_nl[i].Split(new[] { "~" }, StringSplitOptions.None);

                        if (int.Parse(arr_by_pipe[0]) < level_record.Length)
                        {
                            level_record[int.Parse(arr_by_pipe[0])] = int.Parse(arr_by_pipe[1]);
                        }

                    }

                    do_set_record = true;

                }
                catch (Exception)
                { }

            }
            catch (Exception e)
            {
                print(e);
            }
        }

        public void LevelAdd()
        {

            try
            {
                // Posts the level and its score. Only a reply containing "best" has an effect,
                // raising do_show_level_best; a request failure clears do_show_new_best_loop.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("http://www.lorlavex.example:7880/celeb/svlt/level_add_a");

                string postData = "level=" + worker_level;
                postData += "&score=" + worker_score;

                byte[] data = System.Text.Encoding.ASCII.GetBytes(postData);
                webRequest.Method = WebRequestMethods.Http.Post;
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = data.Length;

                using (var stream = webRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;

                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                try
                {
                    string rawresp = new StreamReader(webResponse.GetResponseStream()).ReadToEnd();

                    if(rawresp.Contains("best"))
                    {
                        do_show_level_best = true;
                    }
                }
                catch
                {

                }
            }
            catch (Exception)
            {
                do_show_new_best_loop = false;
            }
        }

        public void ScorePull()
        {

            try
            {
                // Same request and reply format as LevelPull, filling level_scores by puzzle
                // position. do_set_high_score is raised after a parse and after a request failure,
                // which resets every entry to -1, but not after a parse error.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("http://www.lorlavex.example:7880/celeb/svlt/score_pull_a");

                string postData = "level=" + worker_level;

                byte[] data = System.Text.Encoding.ASCII.GetBytes(postData);
                webRequest.Method = WebRequestMethods.Http.Post;
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = data.Length;

                using (var stream = webRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;

                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                try
                {

                    for (int i = 0; i < level_scores.Length; i++)
                    {
                        level_scores[i] = -1;
                    }

                    string rawresp = new StreamReader(webResponse.GetResponseStream()).ReadToEnd();

                    print("response " + rawresp);

                    string[] arr_by_nl = rawresp.Split(new[] { "<>" }, StringSplitOptions.None);

                    for (int i = 0; i < arr_by_nl.Length - 1; i++)
                    {

                        string[] arr_by_pipe = arr_by_nl[i].Split(new[] { "~" }, StringSplitOptions.None);

                        if (int.Parse(arr_by_pipe[0]) < level_scores.Length)
                        {
                            level_scores[int.Parse(arr_by_pipe[0])] = int.Parse(arr_by_pipe[1]);
                        }

                    }

                    do_set_high_score = true;
                }
                catch (Exception e)
                {
                    print("problem - " + e);
                }

            }
            catch (Exception)
            {
                // With no reply, the bests of the level opened before are not kept.
                for (int i = 0; i < level_scores.Length; i++)
                {
                    level_scores[i] = -1;
                }

                do_set_high_score = true;
            }
        }

        public void ScoreAdd()
        {

            try
            {
                // Posts the level, puzzle position and score. A reply containing "best" starts the
                // banner through do_show_new_best and do_set_new_best; any other reply or a
                // failure clears do_show_new_best_loop, so the submit sequence skips the banner.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("http://www.lorlavex.example:7880/celeb/svlt/score_add_a");

                string postData = "level=" + worker_level;
                postData += "&number=" + worker_name_number;
                postData += "&score=" + worker_score;

                byte[] data = System.Text.Encoding.ASCII.GetBytes(postData);
                webRequest.Method = WebRequestMethods.Http.Post;
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = data.Length;

                using (var stream = webRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;

                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                try
                {
                    string rawresp = new StreamReader(webResponse.GetResponseStream()).ReadToEnd();

                    print("response " + rawresp);

                    if (rawresp.Contains("best"))
                    {
                        do_show_new_best = true;
                        do_set_new_best = true;
                    }
                    else
                    {
                        do_show_new_best_loop = false;
                    }
                }
                catch
                {
                    do_show_new_best_loop = false;
                }
            }
            catch (Exception)
            {
                do_show_new_best_loop = false;
            }
        }

        public bool MyRemoteCertificateValidationCallback(System.Object sender,
                                                           X509Certificate certificate,
                                                           X509Chain chain,
                                                           SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a certificate with no policy errors, and rejects any error other than chain
            // errors. For chain errors, each chain status other than unknown revocation triggers a
            // rebuild with online revocation checks over the whole chain and a one-minute timeout,
            // and a failed build rejects the certificate.
            bool isOk = true;
            // If there are errors in the certificate chain, look at each error to determine the cause.
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                if (sslPolicyErrors != SslPolicyErrors.RemoteCertificateChainErrors)
                {
                    return false;
                }
                for (int i = 0; i < chain.ChainStatus.Length; i++)
                {
                    if (chain.ChainStatus[i].Status == X509ChainStatusFlags.RevocationStatusUnknown)
                    {
                        continue;
                    }
                    chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                    chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                    chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                    bool chainIsValid = chain.Build((X509Certificate2)certificate);
                    if (!chainIsValid)
                    {
                        isOk = false;
                        break;
                    }
                }
            }
            return isOk;
        }
    }

    Worker workerObject;

    void ScreenCap()
    {

        // The texture of the last share goes first.
        if (tex != null)
        {
            UnityEngine.Object.Destroy(tex);
        }

        // Both sides of the capture use width-based units, keeping a 1440:950 ratio: 1080 by 712
        // pixels on a 1080-wide screen.
        tex = new Texture2D((int)CalcSizeWidth(1440), (int)CalcSizeWidth(950), TextureFormat.RGB24, false);

        // The home positions are saved before the containers move under the share panel, for the
        // restore paths to use.
        tile_container_home = tile_container.transform.position;
        tile_k_container_home = tile_k_container.transform.position;

        tile_container.transform.SetParent(share_go.transform);
        tile_k_container.transform.SetParent(share_go.transform);
        tile_container.transform.position = new Vector3(561, -531, 0f);
        tile_k_container.transform.position = new Vector3(-380, 517, 0f);
        // Backup tiles become opaque so the capture shows the whole name; both restore paths set
        // them back to alpha 0.
        for(int i = 0; i < tile_k_s.Length; i++)
        {
            tile_k_s[i].ri.color = new Color(1f, 1f, 1f, 1f);
            tile_k_s[i].i.color = new Color(1f, 1f, 1f, 1f);
        }

        // The camera renders once into a temporary render texture. ReadPixels copies from
        // RenderTexture.active, so that is set before reading.
        RenderTexture render_tex = new RenderTexture((int)CalcSizeWidth(1440), (int)CalcSizeWidth(950), 24);
        cam_go.GetComponentInChildren<Camera>().targetTexture = render_tex;
        cam_go.GetComponentInChildren<Camera>().Render();
        RenderTexture.active = render_tex;

        int width = (int)CalcSizeWidth(1440);
        int height = (int)CalcSizeWidth(950);
        Rect rx = new Rect(0, 0, width, height);

        tex.ReadPixels(rx, 0, 0);
        tex.Apply();
        print(tex.width + "," + tex.height + " - " + tex.format + " - " + Application.persistentDataPath);

        print("got bytes");

        cachePath = Application.persistentDataPath;

        print("ok path");

        // The PNG goes to a fixed file name in persistentDataPath; UploadFileCo reads it and
        // deletes it after the upload.
        File.WriteAllBytes(cachePath + "/cwh_screencap", tex.EncodeToPNG());

        print("wrote file");

        // The render target is released here, while tex stays until the next share.
        cam_go.GetComponentInChildren<Camera>().targetTexture = null;
        RenderTexture.active = null;
        UnityEngine.Object.DestroyImmediate(render_tex);

        print("clearned up");

        // Starts the upload coroutine and returns. The tiles stay in the share layout until the
        // upload ends and FixedUpdate sees do_send_to_post.
        UploadFile("http://www.lorlavex.example/celeb_upload.php");

        print("did Upload");
    }

    void UploadFile(string uploadURL)
    {
        StartCoroutine(UploadFileCo(uploadURL));
    }

    /// <summary>
    /// Uploads the saved PNG and then raises do_send_to_post, so FixedUpdate opens the share dialog
    /// with the same random name once it is uploaded. Random.Range excludes its maximum, so names
    /// run from sc_1000000 to sc_9999998.
    /// </summary>
    IEnumerator UploadFileCo(string uploadURL)
    {

        // Reads back the PNG that ScreenCap has just written.
        byte[] imgData = File.ReadAllBytes(cachePath + "/cwh_screencap");

        print("img size " + imgData.Length);

        string screenCapName = "sc_" + UnityEngine.Random.Range(1000000, 9999999);
        screenCapNameImg = screenCapName + "_img.png";

        WWWForm form = new WWWForm();

        print("form created ");

        form.AddField("action", "level upload");
        form.AddField("file", "file");

        // The image is attached as a file field with the generated name and the PNG content type.
        form.AddBinaryData("file", imgData, screenCapNameImg, "image/png");

        print("binary data added ");

        // Constructing WWW with a form sends a POST, and yield return w resumes this coroutine
        // when the request ends.
        var w = new WWW(uploadURL, form);

        print("www created");

        yield return w;

        // The flag is raised once the request ends; an error leaves the share dialog shut.
        share_uploaded = w.error == null;
        do_send_to_post = true;

        // The local capture is removed whether or not the upload succeeded.
        File.Delete(cachePath + "/cwh_screencap");

    }
}
