/*
 * Holds the game's UI strings in a table and returns them by ID. Each row pairs a Japanese entry
 * in column 0 with an English entry in column 1, and the ID enum's values are the row indices.
 * Awake registers the first instance in the static field so other scripts can call GetText through
 * it; a later copy destroys its own object. Placeholders such as {0} and {1} are returned unfilled
 * for the caller to format, and Unity rich-text tags like color and size are part of the strings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Timers;
using SimpleJSON;
using System.Linq;
using UnityEngine.UI;
using Stores;
using UnityEngine.Purchasing;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing.Security;
using GoogleMobileAds;
using GoogleMobileAds.Common;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine;
using Poly2Tri;
using Ferr;

[AddComponentMenu("Game/SystemText")]
public class SystemText : MonoBehaviour
{

    public static SystemText instance;

    /// <summary>
    /// Seventy rows, one per ID value from TEXT_000 to TEXT_069; adding a row means adding an enum
    /// member at the same position before TEXT_NUM, or every later ID reads the wrong text.
    /// </summary>
    private string[,] textData = new string[,]{
        {"通算デイリーボーナス{0}日目\n\n", "Daily Bonus {0}days in a row\n\n"},
        {"「<color=#23EAFFFF>星×{0}</color>」ゲット！\n", "You got \"<color=#23EAFFFF>star×{0}</color>\""},
        {"「<color=#23EAFFFF>こんぺいとう×{0}</color>」ゲット！\n", "You got \"<color=#23EAFFFF>Kompeito×{0}</color>\"\n"},
        {"最初のプレイのみ星が <size=50><color=#FF1111FF>{0}</color></size> 倍貰えるぞ！",
            "You will get <size=50><color=#FF1111FF>{0}</color></size> times stars only in the first play."},
        {"すごい！\n１～６エリアを完全クリアー！\n\nここまでプレイしてくれたお礼に待ち受け画像をプレゼント！\n専用ページに行って受け取ってね",
            "Amazing!\n1 to 6 areas completed\n\nGet a wallpaper for reward! Go to the bonus page."},
        {"エリア１０クリアーおめでとう！\n\nここまでプレイしてくれたお礼に待ち受け画像をプレゼント！\n専用ページに行って受け取ってね",
            "Congratulations!\nArea10 cleared!\n\nGet a wallpaper for reward! Go to the bonus page."},
        {"すごい！\n７～１０エリアを完全クリアー！\n\nここまでプレイしてくれたお礼に待ち受け画像をプレゼント！\n専用ページに行って受け取ってね",
            "Amazing!\n7 to 10 areas completed\n\nGet a wallpaper for reward! Go to the bonus page."},
        {"エリア {0} のステージを全てクリアーしたから「{1}」が登場したよ！　ショップをみてね！",
            "エリア {0} のステージを全てクリアーしたから「{1}」が登場したよ！　ショップをみてね！"},
        {"エリア {0} のステージを４つクリアーしたから、{1}が来てくれたよ",
            "エリア {0} のステージを４つクリアーしたから、{1}が来てくれたよ"},
        {"待ち受け画像は「その他」の「プレゼント」からいつでもダウンロードできるよ！",
            "You can download the wallpapers anytime from the menu \"Bonus\" of \"Others\"."},
        {"動画広告再生中にエラーが起きました、もう一度最初から再生をお願いします",
            "An error occurred while playing video ad. Please play again from the beginning."},
        {"{0}個",
            "{0} pieces"},
        {"エリア{0}\n完全クリアーおめでとう！",
            "Congratulations!\nArea{0} completed"},
        {"エリア{0}、 周回クリアーおめでとう！",
            "Congratulations! You've completed all stages in the Area{0}."},
        {"基本報酬\n完全クリアー報酬",
            "Basic rewards:\nCompleted rewards:"},
        {"{0}\n{1}×{2}",
            "{0}\n{1}×{2}"},
        {"キャラクター選択",
            "Character select"},
        {"アイテム",
            "Items"},
        {"その他",
            "Others"},
        {"ショップ",
            "Shop"},
        {"ショップ：ホシクイ",
            "Shop: Hoshikui"},
        {"ショップ：アイテム",
            "Shop: items"},
        {"ショップ：コスチューム",
            "Shop: costumes"},
        {"ショップ：ジュエル",
            "Shop: Jewels"},
        {"プロフィール",
            "Profile"},
        {"おしらせ",
            "Notices"},
        {"あそびかた",
            "How to play"},
        {"サウンド",
            "Sound"},
        {"クレジット",
            "Credits"},
        {"特定商取引法に基づく表記",
            "Legal"},
        {"バージョンアップ情報",
            "Upgrade"},
        {"通知",
            "通知"},
        {"リストア",
            "Restore purchases"},
        {"プレゼント",
            "Bonus"},
        {"エリア{0}:{1}",
            "Area{0}: {1}"},
        {"エリアセレクト",
            "Area select"},
        {"キャラクター",
            "Characters"},
        {"キャラクター選択",
            "Character select"},
        {"コスチューム",
            "Costumes"},
        {"エリア {0}",
            "Area {0}"},
        {"今はショップにいるぞ、迎えに行ってあげよう！",
            "They are in the shop now. Pick him up!"},
        {"・条件\n？？？？？",
            "Condition :\n?????"},
        {"・条件\nエリア{0}のステージを４つクリアしてみよう",
            "Condition :\nTry to clear 4 stages in the Area{0}"},
        {"・条件\nエリア{0}のステージを6つクリアーすると……",
            "Condition :\nIf you clear 6 stages in the Area{0}…"},
        {"×{0}",
            "×{0}"},
        {"「{0}」を使用します",
            "Use \"{0}\""},
        {"{0}円",
            "JPY {0}"},
        {"{0}で買う",
            "Buy for {0}"},
        {"{0}円で買う",
            "Buy for JPY {0}"},
        {"買う",
            "Buy"},
        {"「{0}」を購入します",
            "Buy \"{0}\""},
        {"{0}を{1}ジュエルで購入しますか？",
            "Buy \"{0}\" for {1} Jewels?"},
        {"復元したよ\n「キャラ」から確認してね",
            "You've restored it.\nPlease check from \"Items\""},
        {"{0}を購入したよ。",
            "You bought \"{0}\""},
        {"\nアイテムから確認してみよう！",
            "\nCheck Items!"},
        {"購入できませんでした",
            "You could not buy it."},
        {"なし",
            "None"},
        {"クッキーは２つ同時に食べられないよ。\n効果が切れてから次を食べよう！",
            "You can not eat two cookies at the same time.\nLet's eat next one after the first hasn't worked!"},
        {"ステージクリアーおめでとう\nほかのステージもどんどんクリアーしてみよう",
            "Congratulations. The stage is cleared. Try to clear other stages."},
        {"ゴール",
            "Goal"},
        {"星×{0}",
            "Stars×{0}"},
        {"あと一回",
            "Only once"},
        {"ホシクイゲームアプリ",
            "ホシクイゲームアプリ"},
        {"デイリーボーナスがあります",
            "デイリーボーナスがあります"},
        {"ホシクイ「ヒマダ、アソベ」",
            "ホシクイ「ヒマダ、アソベ」"},
        {"ホシクイが元気なったよ",
            "ホシクイが元気なったよ"},
        {"エリア{0}「{1}」\nステージ{2}",
            "Area {0} {1}\nStage {2}"},
        {"",
            ""},
        {"",
            ""},
        {"",
            ""},
    };


    /// <summary>
    /// Values are used directly as row numbers, so order matters: TEXT_000 is row 0, TEXT_001 row
    /// 1, and so on.
    /// </summary>
    public enum ID
    {
        /// <summary>
        /// Row 0 takes the day count as {0} and ends with two newlines so following text starts
        /// after a blank line.
        /// </summary>
        TEXT_000,
        TEXT_001,
        TEXT_002,
        TEXT_003,
        TEXT_004,
        TEXT_005,
        TEXT_006,
        TEXT_007,
        TEXT_008,
        TEXT_009,
        TEXT_010,
        /// <summary>
        /// Example: (int)TEXT_011 is 11, the row whose English column reads "{0} pieces".
        /// </summary>
        TEXT_011,
        TEXT_012,
        TEXT_013,
        TEXT_014,
        TEXT_015,
        TEXT_016,
        TEXT_017,
        TEXT_018,
        TEXT_019,
        TEXT_020,
        TEXT_021,
        TEXT_022,
        TEXT_023,
        TEXT_024,
        TEXT_025,
        TEXT_026,
        TEXT_027,
        TEXT_028,
        TEXT_029,
        TEXT_030,
        TEXT_031,
        TEXT_032,
        TEXT_033,
        TEXT_034,
        TEXT_035,
        TEXT_036,
        TEXT_037,
        TEXT_038,
        TEXT_039,
        TEXT_040,
        TEXT_041,
        TEXT_042,
        TEXT_043,
        TEXT_044,
        TEXT_045,
        TEXT_046,
        TEXT_047,
        TEXT_048,
        TEXT_049,
        TEXT_050,
        TEXT_051,
        TEXT_052,
        TEXT_053,
        TEXT_054,
        TEXT_055,
        TEXT_056,
        TEXT_057,
        TEXT_058,
        TEXT_059,
        TEXT_060,
        TEXT_061,
        TEXT_062,
        TEXT_063,
        TEXT_064,
        TEXT_065,
        TEXT_066,
        /// <summary>
        /// TEXT_067 to TEXT_069 map to rows holding empty strings in both columns.
        /// </summary>
        TEXT_067,
        TEXT_068,
        TEXT_069,
        /// <summary>
        /// Equals the row count, 70; it is a count rather than a row, and GetText(TEXT_NUM) throws
        /// IndexOutOfRangeException.
        /// </summary>
        TEXT_NUM,
    }


    /// <summary>
    /// Unlike SoundManager, nothing here calls DontDestroyOnLoad, so this object goes away with its
    /// scene.
    /// </summary>
    private void Awake()
    {
        // Unity's overloaded comparison treats a destroyed component as null, so a copy in a later
        // scene can take over once the first is gone.
        if (instance != null)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        else if (instance == null)
        {
            instance = this;
        }
    }


    /// <summary>
    /// Reads only column 0, so the result is always the Japanese entry; column 1 is not read
    /// anywhere in this class.
    /// </summary>
    public string GetText(ID id)
    {
        // The cast makes the enum value the row index, e.g. ID.TEXT_016 returns row 16.
        return textData[(int)id, 0];
    }

}
