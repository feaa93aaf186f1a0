/*
 * Shared static helpers for a Unity game: string and hash helpers, screen-ratio math against a
 * 640x960 base layout, tolerant conversion of parsed JSON values with defaults, date and time-span
 * formatting against a server clock offset, NGUI hierarchy walks for depth, layers and colours,
 * and the Android runtime-permission flow. Apart from the permission-in-progress flag and a few
 * PlayerPrefs keys, the members keep no shared state. The screen helpers chain: screenSize builds
 * on screenAddSize, which builds on screenAddRatio and screenRatio. The permission flow calls
 * CheckAndroidPermission, ShouldShowRequestPermissionRationale and RequestPermission, each of
 * which asks GetAndroidSdkVersion and GetCurrentActivity through Java interop.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public static class Utility
{
    //名前入力文字数制限
    private const int NAME_INPUT_MAX = 20;   //半角英数字
	/// <summary>
	/// Base design resolution in units. screenAddSize scales these by the screen's excess ratio,
	/// and screenSize adds that back, so a screen with exactly a 1.5 height/width ratio yields
	/// these values unchanged.
	/// </summary>
	public const float BASE_SCREEN_WIDTH = 640f;
	public const float BASE_SCREEN_HEIGHT = 960f;
    /// <summary>
    /// Set false at the start of each AndroidRuntimePermissionProcess call and true once a
    /// permission request has been sent from its OK window.
    /// </summary>
    public static bool IsAndroidPermissionProcess = false;			//Android許可ウインドウ表示中

    /// <summary>
    /// Lower bound for GetScalingSize; smaller results are raised to it.
    /// </summary>
    private static float MIN_RATIO = 0.85f;
    /// <summary>
    /// Format strings laid out for the FormatDateReplaceOption placeholder orders, e.g. TEMPLATE_01
    /// fits hm and TEMPLATE_03 fits h in formatTimeString.
    /// </summary>
    public static string TIME_STRING_TEMPLATE_01 = "{0}:{1}";
    public static string TIME_STRING_TEMPLATE_02 = "{0}年{1}月{2}日";
    public static string TIME_STRING_TEMPLATE_03 = "{0}時間";
    public static string TIME_STRING_TEMPLATE_04 = "{0}日";
    public static string TIME_STRING_TEMPLATE_05 = "{0}年 {1}/{2}";
    public static string TIME_STRING_TEMPLATE_06 = "{0}分";
    public static string TIME_STRING_TEMPLATE_07 = "{0}秒";
    public static string TIME_STRING_TEMPLATE_08 = "{0}/{1}({2}){3}:{4}";

    public static string addURLVersion(string url, string i_version)
    {
        // Path.GetExtension returns the dot-prefixed extension (for example ".png"), which is
        // repeated after the version value; a URL without one contributes an empty string.
        string extension = Path.GetExtension(url);
        // Local time in the pattern yyyyMMddmmss, so the query usually changes between calls and
        // acts as a cache buster.
        string date = System.DateTime.Now.ToString("yyyyMMddmmss");
        // Example: url "a/b.png" and version "3" give "a/b.png?version=3.png&t=" followed by the
        // 12-digit timestamp.
        return url + "?version=" + i_version + extension + "&t=" + date;
    }

    public static int getLastIndexOf(string baseWord, string searchWord)
    {
        // Finds the last occurrence by walking forward one match at a time; -1 comes back when
        // searchWord never occurs. Trace for "a/b/c" and "/": first hit 1, the search from 2 finds
        // 3, the search from 4 finds none, so 3 is returned.
        int ret = baseWord.IndexOf(searchWord);
        int last = ret;
        while (0 <= ret)
        {
            // The search resumes just past the current match, so overlapping matches are skipped;
            // once that point reaches the end no further match can fit.
            int targetId = ret + searchWord.Length;
            //長さが足りないときは処理を抜ける
            if (targetId >= baseWord.Length)
            {
                break;
            }
            ret = baseWord.IndexOf(searchWord, targetId);
            if (ret > 0)
            {
                last = ret;
            }
        }
        return last;
    }

    public static void SetChildWidgetColor(Transform parent, Color color)
    {
        // Only direct children are visited, so grandchildren keep their colour; children without a
        // UIWidget are left alone.
        foreach (Transform child in parent)
        {
            UIWidget widget = child.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.color = color;
            }
        }
    }

    /// <summary>
    /// 指定のTransformに対して、配列内の最も近いTransformを返す
    /// </summary>
    public static Transform GetNearestTransform(Transform baseTran, Transform[] items)
    {
        // Linear scan keeping the smallest distance; on ties the earlier item wins because the
        // comparison is strict, and an empty array returns null.
        float distance = float.MaxValue;
        Transform result = null;
        for (int i = 0; i < items.Length; i++)
        {
            float itemDistance = Vector3.Distance(baseTran.position, items[i].position);
            if (itemDistance < distance)
            {
                distance = itemDistance;
                result = items[i];
            }
        }
        return result;
    }

    /// <summary>
    /// リストから指定された数だけ重複しないランダムな値を取得する
    /// </summary>
    /// <returns>The random numbers.</returns>
    public static List<int> GetRandomNumbers(int getNum, int rangeMin, int rangeMax)
    {
        // Count of distinct values in the inclusive range; rangeMin 1 and rangeMax 3 give 3.
        int range = rangeMax - rangeMin + 1;
        List<int> result = new List<int>();
        // Stops at getNum values or at range values, whichever is less, so asking for 5 from 1..3
        // returns all three in random order instead of looping forever; a getNum of zero or less
        // returns an empty list.
        while (result.Count < getNum && result.Count < range)
        {
            // The int overload of Random.Range excludes its upper bound, hence the +1. Duplicates
            // are dropped and redrawn, so the loop takes longer as the list nears the whole range.
            int number = UnityEngine.Random.Range(rangeMin, rangeMax + 1);
            if (!result.Contains(number))
            {
                result.Add(number);
            }
        }
        return result;
    }

    /// <summary>
    /// 暗号化対象のテキストを削除
    /// </summary>
    public static void DeleteUnEncodeTexts()
    {
        // The PlayerPrefs key ENCODEVER records that this cleanup has run; it runs only while the
        // stored value is 0 and then stores 1, so the directories are removed at most once per
        // install.
        int version = PlayerPrefs.GetInt("ENCODEVER", 0);
        if (version == 0)
        {
            foreach (string path in gameConfig.DeleteEncodePaths)
            {
                // Each configured path is relative to the temporary cache folder and is deleted
                // recursively with its contents.
                string dirPath = Application.temporaryCachePath + "/" + path;
                Messages.DebugLog(dirPath + " : exist:" + Directory.Exists(dirPath));
                if (Directory.Exists(dirPath))
                {
                    Directory.Delete(dirPath, true);
                }
            }
            // Saved immediately so the marker survives an abrupt exit before PlayerPrefs would
            // otherwise be written.
            PlayerPrefs.SetInt("ENCODEVER", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 文章をテキストに暗号化
    /// 変数inputStrが暗号化対象の文章
    /// </summary>
    public static string textEncryption(string inputStr)
    {
        // textEncryption and textDecryption pass the same APP_CONFIG.SECURITY.RIJINDAEL_MANAGED
        // setting to UtilSecurity, so one reverses the other only while that setting stays the
        // same.
        return UtilSecurity.EncryptionString(inputStr, APP_CONFIG.SECURITY.RIJINDAEL_MANAGED);
    }

    /// <summary>
    /// テキストを文章に復号化
    /// 変数inputStringが暗号化された文章
    /// </summary>
    public static string textDecryption(string inputString)
    {
        return UtilSecurity.DecryptionString(inputString, APP_CONFIG.SECURITY.RIJINDAEL_MANAGED);
    }

    /// <summary>
    /// Rijindaelを取得
    /// </summary>
    private static RijndaelManaged getRijindaelManager()
    {
        // The caller owns the returned object and should dispose it. A 256-bit block is allowed by
        // Rijndael but not by AES, whose block is fixed at 128 bits, so data made with this setup
        // needs these same Rijndael settings to decrypt.
        RijndaelManaged rijndael = new RijndaelManaged();

        // Rijndaelオブジェクトのプロパティを設定
        rijndael.Padding = PaddingMode.Zeros;       // パディング
        rijndael.Mode = CipherMode.CBC;             // 暗号利用モード
        rijndael.KeySize = 256;                     // 共通鍵長
        rijndael.BlockSize = 256;                   // ブロックサイズ
        return rijndael;
    }

    /// <summary>
    /// inputStrをMD5 Hasで返す
    /// key=""の場合
    /// key=文字列の場合はkeyをidの後ろに足してから変換する
    /// </summary>
    public static string getMd5Sum(string inputStr, string key = "")
    {
        // string -> byte[]
        UTF8Encoding encoding = new UTF8Encoding();
        // The key is appended straight after the input before hashing, so ("ab", "c") and ("a",
        // "bc") produce the same hash.
        byte[] data = encoding.GetBytes(inputStr + key);

        // MD5 Hash
        var md5 = new MD5CryptoServiceProvider();
        byte[] cipherData = md5.ComputeHash(data);
        string result = string.Empty;

        // byte -> hexString
        StringBuilder sb = new StringBuilder();
        foreach (byte b in cipherData)
        {
            // Each of the 16 MD5 bytes becomes two lowercase hex digits, giving a 32-character
            // string.
            sb.Append(b.ToString("x2"));
        }
        result = sb.ToString();

        return result;
    }
    /// <summary>
    /// Same hashing and hex output as the string overload, but over raw bytes with nothing
    /// appended.
    /// </summary>
    public static string getMd5Sum(byte[] inputBytes)
    {
        // MD5 Hash
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] cipherData = md5.ComputeHash(inputBytes);
        string result = string.Empty;

        // byte -> hexString
        StringBuilder sb = new StringBuilder();
        foreach (byte b in cipherData)
        {
            sb.Append(b.ToString("x2"));
        }
        result = sb.ToString();

        return result;
    }

    /// <summary>
    /// facebookのログインチェック
    /// </summary>
    public static bool checkFacebookLogin()
    {
        // When frameworkCanUse reports true the stored long token is removed and the result is
        // false; frameworkCanUse returns false, so the else branch runs.
        if (frameworkCanUse())
        {
            DeleteFaceBookLongToken();
            return false;
        }
        else
        {
            Messages.DebugLog("NOT_FRAMEWORK");
            // Without a fetched token the result is false; with one, a non-empty expiry string is
            // compared with the current time and the token is deleted once expired.
            if (UserData.facebook_getToken)
            {
                string date_str = string.Empty;
                Messages.DebugLog("date_str:" + date_str);
                if (date_str.Length > 0)
                {
                    if (DateTime.Now > Utility.changeDateTime(date_str))
                    {
                        DeleteFaceBookLongToken();
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                Messages.DebugLog("CHECK_NG");
                return false;
            }
        }
    }

    /// <summary>
    /// 使える状態かどうか
    /// </summary>
    public static bool frameworkCanUse()
    {
        Messages.DebugLog("frameworkCanUse");
        return false;
    }

    /// <summary>
    /// iPhone5か？
    /// </summary>
    public static bool CheckIOS5Aspect()
    {
        // Compares height/width with 16:9 (about 1.7778) within 0.02, so 1136x640 and 1920x1080
        // portrait screens match while a 960x640 one (1.5) does not.
        return (Mathf.Abs((float)Screen.height / Screen.width - 1.7777778f) <= 0.02f);
    }

    /// <summary>
    /// iPhonのSREアクセス権限を取得しているか？
    /// </summary>
    private static void IsCanAccess(bool getPermission)
    {
        Messages.DebugLog("CanAccess:" + getPermission);
    }

    /// <summary>
    /// ロンググリーンのアクセストークン削除
    /// </summary>
    public static void DeleteFaceBookLongToken()
    {
        // Removes the cached token file if present and clears the in-memory flag either way, so
        // checkFacebookLogin sees no token afterwards.
        if (File.Exists(Application.temporaryCachePath + "/FB104Dg55/aAbcD"))
        {
            File.Delete(Application.temporaryCachePath + "/FB104Dg55/aAbcD");
        }
        UserData.facebook_getToken = false;
    }

    /// <summary>
    /// 取得ステージアイテム取得
    /// </summary>
    public static int[] ReadGetStageItems(int i_stage_id)
    {
        List<int> item_list = new List<int>();
        // Reads one integer per line from the per-stage file in the temporary cache folder; a
        // missing file yields an empty array, while a non-numeric line makes int.Parse throw.
        if (File.Exists(Application.temporaryCachePath + "/StageItem/getList" + i_stage_id))
        {
            string[] readText = new string[0];
            //  内容を読み込む
            readText = File.ReadAllLines(Application.temporaryCachePath + "/StageItem/getList" + i_stage_id, System.Text.Encoding.GetEncoding("utf-8"));
            Messages.DebugLog("----READ ITEM----");
            for (int i = 0; i < readText.Length; i++)
            {
                Messages.DebugLog("item:" + readText[i]);
                item_list.Add(int.Parse(readText[i]));
            }
        }
        return item_list.ToArray();
    }

    /// <summary>
    /// Strint系からDate系に変更
    /// </summary>
    public static DateTime changeDateTime(string i_date_str)
    {
        try
        {
            // Null and unparsable strings both fall back to the current local time instead of
            // throwing.
            if (i_date_str == null)
            {
                return DateTime.Now;
            }
            else
            {
                return DateTime.Parse(i_date_str);
            }
        }
        catch
        {
            return DateTime.Now;
        }
    }

    /// <summary>
    /// 低スペック端末か？
    /// </summary>
    public static bool checkLowTerminal()
    {
        // Only a stored value of 1 counts as low-end; a missing key reads as 0.
        return (PlayerPrefs.GetInt("KEY_ISLOWTERMINAL", 0) == 1);
    }


    /// <summary>
    /// Ipadか？
    /// </summary>
    public static bool checkiPad()
    {
        return false;
    }


    /// <summary>
    /// 画面比率算出
    /// </summary>
    public static float screen_scale()
    {

        // 縦横比4:3 画面サイズを返す
        float ratio = (float)Screen.height / (float)Screen.width; //横幅に対して縦幅360 / 1080
        // Height/width of the 640x960 base layout.
        float standard = 1.5f;  //960/640
        //縦長端末だった場合
        if (ratio / standard < 1f)
        {
            // Screens no taller than 1.5 return 1; a 1920x1080 portrait screen (ratio 1.778)
            // returns about 1.185.
            return 1f;
        }
        else
        {
            return ratio / standard;
        }
    }

    public static Vector2 screenSize()
    {
        // Adds the extra units from screenAddSize to the base; a 1920x1080 portrait screen gives
        // about 640x1138.
        Vector2 add = screenAddSize();
        Vector2 ret = new Vector2(BASE_SCREEN_WIDTH + add.x, BASE_SCREEN_HEIGHT + add.y);
        return ret;
    }

    public static Vector2 screenAddSize()
    {
        Vector2 base_size = new Vector2(0f, 0f);
        Vector2 added_ratio = screenAddRatio();
        // Only one axis of added_ratio is non-zero, so only width grows on wider screens and only
        // height on taller ones.
        base_size.x = BASE_SCREEN_WIDTH * added_ratio.x;
        base_size.y = BASE_SCREEN_HEIGHT * added_ratio.y;
        return base_size;
    }

    public static Vector2 screenRatio()
    {
        // 縦横比4:3 画面サイズを返す
        float ratio = (float)Screen.height / (float)Screen.width;
        float standard = 1.5f;
        float add_ratio = ratio / standard;
        Vector2 ret = Vector2.one;
        if (add_ratio < 1f)
        {
            ret.x = 1f / add_ratio;
        }
        else if (add_ratio > 1f)
        {
            ret.y = add_ratio;
        }
        return ret;
    }

    public static Vector2 screenAddRatio()
    {
        // Excess over the base ratio per axis, e.g. (0, 0.185) for a 1920x1080 portrait screen.
        return screenRatio() - Vector2.one;

    }

    public static short changeShortItem(Dictionary<string, object> i_json, string key, short default_value = 0)
    {
        // The default applies only when the dictionary is null or lacks the key; a present key
        // holding null goes to the object overload and returns 0, not the default. short.Parse
        // throws on text that is not a valid short.
        if (i_json != null && i_json.ContainsKey(key))
        {
            return changeShortItem(i_json[key]);
        }
        jsonWarningLog(key);
        return default_value;
    }

    public static int changeIntItem(Dictionary<string, object> i_json, string key, int default_value = 0)
    {
        if (i_json != null && i_json.ContainsKey(key))
        {
            // Same lookup rule as the short version; the object overload turns parse errors into 0
            // rather than the default.
            return changeIntItem(i_json[key]);
        }
        jsonWarningLog(key);
        return default_value;
    }
    public static long changeLongItem(Dictionary<string, object> i_json, string key, long default_value = 0)
    {
        if (i_json != null && i_json.ContainsKey(key))
        {
            // Unlike the int and float paths, an unparsable value makes long.Parse throw out of
            // this method.
            return changeLongItem(i_json[key]);
        }
        jsonWarningLog(key);
        return default_value;
    }
    public static float changeFloatItem(Dictionary<string, object> i_json, string key, float default_value = 0f)
    {
        if (i_json != null && i_json.ContainsKey(key))
        {
            // Parse failures return 0f rather than the default value.
            return changeFloatItem(i_json[key]);
        }
        jsonWarningLog(key);
        return default_value;
    }
    public static bool changeBoolItem(Dictionary<string, object> i_json, string key, bool default_value = false)
    {
        if (i_json != null && i_json.ContainsKey(key))
        {
            // Accepts only text bool.Parse understands, such as "true" or "False"; "1" gives false
            // after a debug log.
            return changeBoolItem(i_json[key]);
        }
        jsonWarningLog(key);
        return default_value;
    }

    public static string changeStringItem(Dictionary<string, object> i_json, string key, string default_value = "")
    {
        if (i_json != null && i_json.ContainsKey(key))
        {
            // A present key returns its ToString text, or an empty string when the value is null.
            return changeStringItem(i_json[key]);
        }
        jsonWarningLog(key);
        return default_value;
    }
    //---------日時 Format関数---------
    /// <summary>
    /// システムデータ型GetSDtimeRepFormatYMDhms
    /// 文字列を日時に変換
    /// </summary>
    public static DateTime GetSDtimeRepFormatYMDhms( string in_strdate)
    {
        // Reads fixed positions, so the text must look like yyyy?MM?dd?HH?mm?ss with any single
        // separator at indices 4, 7, 10, 13 and 16; shorter text throws
        // ArgumentOutOfRangeException and non-digits throw FormatException.
        DateTime target = new DateTime( int.Parse( in_strdate.Substring(0, 4)),int.Parse(in_strdate.Substring(5, 2)),int.Parse(in_strdate.Substring(8, 2)), int.Parse(in_strdate.Substring(11, 2)), int.Parse(in_strdate.Substring(14, 2)), int.Parse(in_strdate.Substring(17, 2)));

        return target;
    }

    /// <summary>
    /// 日時の文字列フォーマット
    /// </summary>
    public static string formatTimeString(TimeSpan in_timespan, string in_formatString = "{0}:{1}", FormatDateReplaceOption in_replaceOption = FormatDateReplaceOption.hm)
    {
        // Uses the TimeSpan components, not totals: a span of 1 day 2 hours 5 minutes formats as
        // "2:5" with hm and "02:05:00" with hms00, dropping the day unless Dhm or D is chosen.
        System.Text.StringBuilder target = new System.Text.StringBuilder();
        switch (in_replaceOption)
        {
        case FormatDateReplaceOption.Dhm:
            target.AppendFormat(in_formatString, in_timespan.Days.ToString(), in_timespan.Hours.ToString(), in_timespan.Minutes.ToString());
            break;
        case FormatDateReplaceOption.D:
            target.AppendFormat(in_formatString, in_timespan.Days.ToString());
            break;
        case FormatDateReplaceOption.h:
            target.AppendFormat(in_formatString, in_timespan.Hours.ToString());
            break;
        case FormatDateReplaceOption.m:
            target.AppendFormat(in_formatString, in_timespan.Minutes.ToString());
            break;
        case FormatDateReplaceOption.s:
            target.AppendFormat(in_formatString, in_timespan.Seconds.ToString());
            break;
        case FormatDateReplaceOption.hm:
            target.AppendFormat(in_formatString, in_timespan.Hours.ToString(), in_timespan.Minutes.ToString());
            break;
        case FormatDateReplaceOption.hms00:
            target.AppendFormat(in_formatString, in_timespan.Hours.ToString("00"), in_timespan.Minutes.ToString("00"), in_timespan.Seconds.ToString("00"));
            break;
        case FormatDateReplaceOption.ms00:
            target.AppendFormat(in_formatString, in_timespan.Minutes.ToString("00"), in_timespan.Seconds.ToString("00"));
            break;
        case FormatDateReplaceOption.ms:
            target.AppendFormat(in_formatString, in_timespan.Minutes.ToString(), in_timespan.Seconds.ToString());
            break;
        // Date-only options such as YMD land here and produce an empty string.
        default:
            Messages.DebugLog("Warnig [formatDateString] is illegal .");
            break;
        }
        return target.ToString();
    }

    /// <summary>
    /// 日時の文字列フォーマット
    /// </summary>
    public static string formatDateString(DateTime in_datetime, string in_formatString = "{0}年{1}月{2}日 {3}:{4}", FormatDateReplaceOption in_replaceOption = FormatDateReplaceOption.YMDhm)
    {
        System.Text.StringBuilder target = new System.Text.StringBuilder();
        switch (in_replaceOption)
        {
            case FormatDateReplaceOption.YMDhm:
                // Year, month and day are unpadded numbers while HH and mm are two digits; options
                // handled only by formatTimeString, such as D, fall to default and give an empty
                // string.
                target.AppendFormat(in_formatString, in_datetime.Year, in_datetime.Month, in_datetime.Day, in_datetime.ToString("HH"), in_datetime.ToString("mm"));
                break;
            case FormatDateReplaceOption.YMDh:
                target.AppendFormat(in_formatString, in_datetime.Year, in_datetime.Month, in_datetime.Day, in_datetime.ToString("HH"));
                break;
            case FormatDateReplaceOption.YMD:
                target.AppendFormat(in_formatString, in_datetime.Year, in_datetime.Month, in_datetime.Day);
                break;
            case FormatDateReplaceOption.MDhm:
                target.AppendFormat(in_formatString, in_datetime.Month, in_datetime.Day, in_datetime.ToString("HH"), in_datetime.ToString("mm"));
                break;
            case FormatDateReplaceOption.MDWhm:
                // The weekday is the Japanese abbreviated name from the ja-JP culture, whatever
                // the device culture is.
                target.AppendFormat(in_formatString, in_datetime.Month, in_datetime.Day, in_datetime.ToString("ddd", System.Globalization.CultureInfo.GetCultureInfo("ja-JP")), in_datetime.ToString("HH"), in_datetime.ToString("mm"));
                break;
            case FormatDateReplaceOption.hm:
                target.AppendFormat(in_formatString, in_datetime.ToString("HH"), in_datetime.ToString("mm"));
                break;
            case FormatDateReplaceOption.ms:
                target.AppendFormat(in_formatString, in_datetime.ToString("mm"), in_datetime.ToString("ss"));
                break;
            default:
                Messages.DebugLog("Warnig [formatDateString] is illegal .");
                break;
        }
        return target.ToString();
    }

    /// <summary>
    /// 表示対象の日時文字列をフォーマットして返却 指定がない場合は文字列フルタイムを返します
    /// 終了
    /// </summary>
    public static string GetLimitTimeString(DateTime in_endDate, string in_formatString = "{0}:{1}", Utility.FormatDateReplaceOption in_replaceOption = Utility.FormatDateReplaceOption.hm)
    {
        string target = string.Empty;
        //ウェブサーバーを見てる終了時間
        TimeSpan tspace = GetTimeLimit(in_endDate);
        // Expired or exactly-now limits return the literal "0" instead of going through the format
        // string.
        if (tspace.TotalSeconds > 0)
        {
            return formatTimeString(tspace, in_formatString, in_replaceOption);
        }
        return "0";
    }

    public static TimeSpan GetTimeLimit(DateTime in_LimitDate )
    {
        // Shifts local now by UserData.server_date_diff to approximate server time; a positive
        // result means the limit is still ahead.
        return in_LimitDate - DateTime.Now.Add( UserData.server_date_diff );
    }

    public static void jsonWarningLog(string key)
    {
    }
    //-------共通関数-------
    public static short changeShortItem(object i_jsn)
    {
        // Returns 0 for null, but non-numeric text or text outside the short range throws.
        if (i_jsn == null)
        {
            return 0;
        }
        return short.Parse(i_jsn.ToString());
    }
    public static int changeIntItem(object i_jsn)
    {
        try
        {
            if (i_jsn != null)
            {
                // Any parse failure, including overflow or a fractional value such as "1.5",
                // returns 0.
                return int.Parse(i_jsn.ToString());
            }
            else
            {
                return 0;
            }
        }
        catch
        {
            return 0;
        }
    }
    public static long changeLongItem(object i_jsn)
    {
        if (i_jsn != null)
        {
            // No exception handling here, so bad text throws FormatException or OverflowException
            // to the caller.
            return long.Parse(i_jsn.ToString());
        }
        else
        {
            return 0;
        }
    }
    public static float changeFloatItem(object i_jsn)
    {
        if (i_jsn == null)
        {
            return 0f;
        }
        try
        {
            // float.Parse uses the current culture, so the expected decimal separator depends on
            // the device locale.
            return float.Parse(i_jsn.ToString());
        }
        catch
        {
            return 0f;
        }
    }
    public static bool changeBoolItem(object i_jsn)
    {
        if (i_jsn == null)
        {
            return false;
        }
        try
        {
            return bool.Parse(i_jsn.ToString());
        }
        catch
        {
            Messages.DebugLog("ERROR:" + i_jsn.ToString());
            return false;
        }
    }
    public static string changeStringItem(object i_jsn)
    {
        // Null becomes an empty string; every other value uses its own ToString.
        return i_jsn == null ? string.Empty : i_jsn.ToString();
    }

    /// <summary>
    /// 対象のAppDataを返却 ない場合はNULL
    /// </summary>
    /// <param name="appData">対象のAppDataをセット</param>
    public static AppData CheckAppData(AppData appData, string key)
    {
        // A missing key and a null appData both return null; only the null case is logged.
        if (appData != null && appData.ContainsKey(key))
        {
            return appData[key];
        }
        else
        {
            if (appData == null)
            {
                AppDebug.LogError("appData is null", "Develop");
            }
        }
        return null;
    }

    public static bool inputLengthChk(string inputStr, int strlen = NAME_INPUT_MAX)
    {
        bool result = true;
        Messages.DebugLog("inputStr=" + inputStr);
        // Counts Shift_JIS bytes, so half-width letters count 1 and full-width Japanese characters
        // 2; the default limit of 20 allows 20 half-width or 10 full-width characters.
        Encoding enc = Encoding.GetEncoding("Shift_JIS");
        int charCount = enc.GetByteCount(inputStr);
        // Needs a scene object named Anchor with a child LogText5 carrying a UILabel, or this line
        // throws.
        GameObject.Find("Anchor").transform.Find("LogText5").GetComponent<UILabel>().text = charCount.ToString();
        if (charCount > strlen)
        {
            result = false;
        }
        return result;
    }


    /// <summary>
    /// ゲーム内ミュージックがiTunesに存在するかを返却
    /// </summary>
    public static bool have_iTunesMusic(ShopMusicInfo i_music)
    {
        //iTunesに存在を確認する
        bool titleCheck = false;
        bool artistCheck = false;
        bool albamCheck = false;
        // Title, artist and album are each checked against tab-separated lists from Binding; a
        // later list is fetched only after the earlier check passed, and all three must match for
        // true.
        string[] titleInfo = Binding.GetMusicTitleLists().Split('\t');
        titleCheck = checkiTunesLabel(i_music.key_title, titleInfo);
        if (titleCheck)
        {
            titleInfo = null;
            string[] artistInfo = Binding.GetMusicArtistLists().Split('\t');
            artistCheck = checkiTunesLabel(i_music.key_artist, artistInfo);
            if (artistCheck)
            {
                artistInfo = null;
                string[] albamInfo = Binding.GetMusicAlbamLists().Split('\t');
                albamCheck = checkiTunesLabel(i_music.key_album, albamInfo);
                if (albamCheck)
                {
                    albamInfo = null;
                    return true;
                }
            }
        }
        return false;
    }
    //iTunesに存在してるか確認
    public static bool checkiTunesLabel(string music_Key, string[] iTunes_info)
    {
        foreach (string musicLabel in iTunes_info)
        {
            // Empty labels from consecutive tabs are skipped. A label matches on exact equality,
            // when either string contains the other ignoring case, or on the same containment
            // ignoring width under the current culture.
            if (musicLabel.Length > 0)
            {
                //完全一致すつ
                if (music_Key == musicLabel)
                {
                    return true;
                }
                //曲名に含まれているかどうか
                //大文字小文字、全角半角
                if (music_Key.IndexOf(musicLabel, StringComparison.OrdinalIgnoreCase) > 0)
                {
                    return true;
                }
                //アルバムに含まれていないかどうか
                //大文字小文字、全角半角
                if (musicLabel.IndexOf(music_Key, StringComparison.OrdinalIgnoreCase) > 0)
                {
                    return true;
                }
                System.Globalization.CompareInfo japaneseCompareInfo = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
                // IgnoreWidth lets full-width and half-width forms of a character compare equal,
                // but case stays significant in these two checks.
                if (japaneseCompareInfo.IndexOf(music_Key, musicLabel, System.Globalization.CompareOptions.IgnoreWidth) > 0)
                {
                    return true;
                }
                if (japaneseCompareInfo.IndexOf(musicLabel, music_Key, System.Globalization.CompareOptions.IgnoreWidth) > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// IOSで6以下のバージョンか確認するメソッド
    /// </summary>
    public static bool iOS6version()
    {
        bool iOS6version = false;

        return iOS6version;
    }

    /// <summary>
    /// 種類から属性取得
    /// </summary>
    public static OtoAttribute getAttribute(int i_attr)
    {
        // Codes 1 to 5 map to fire, water, wood, light and dark; any other code, including 0,
        // gives NONE.
        switch (i_attr)
        {
            case 1:
                return new OtoAttribute(OtoAttribute.ATTRIB.FIRE);
            case 2:
                return new OtoAttribute(OtoAttribute.ATTRIB.WATER);
            case 3:
                return new OtoAttribute(OtoAttribute.ATTRIB.WOOD);
            case 4:
                return new OtoAttribute(OtoAttribute.ATTRIB.LIGHT);
            case 5:
                return new OtoAttribute(OtoAttribute.ATTRIB.DARK);
            default:
                return new OtoAttribute(OtoAttribute.ATTRIB.NONE);
        }
    }

    /// <summary>
    /// 属性から種類取得
    /// </summary>
    public static int getAttribute(OtoAttribute i_attr)
    {
        // A null argument is replaced by a default-constructed attribute and mapped like any
        // other. Unmatched values, NONE among them, return 1, so code 0 goes 0 → NONE → 1 through
        // the two getAttribute overloads.
        if (i_attr == null)
        {
            i_attr = new OtoAttribute();
        }
        switch (i_attr.attribute)
        {
            case OtoAttribute.ATTRIB.FIRE:
                return 1;
            case OtoAttribute.ATTRIB.WATER:
                return 2;
            case OtoAttribute.ATTRIB.WOOD:
                return 3;
            case OtoAttribute.ATTRIB.LIGHT:
                return 4;
            case OtoAttribute.ATTRIB.DARK:
                return 5;
            default:
                return 1;
        }
    }

    public static Color GetAttributeColor(int in_attr)
    {
        // Uses the same 1 to 5 codes as getAttribute; unknown codes fall back to the fire colour.
        switch (in_attr)
        {
            case 1:
                return gameConfig.COLOR_FIRE_ATTRIBUTE;
            case 2:
                return gameConfig.COLOR_WATER_ATTRIBUTE;
            case 3:
                return gameConfig.COLOR_WOOD_ATTRIBUTE;
            case 4:
                return gameConfig.COLOR_LIGHT_ATTRIBUTE;
            case 5:
                return gameConfig.COLOR_DARK_ATTRIBUTE;
            default:
                return gameConfig.COLOR_FIRE_ATTRIBUTE;
        }
    }

    public static void DestroyObj(GameObject targetObj)
    {
        if (targetObj == null)
        {
            return;
        }
        // バグ防止で表示されない情報が出たら、ここのObject全アクティヴを参照してください
        ForceActive(targetObj.transform);
        // Object.Destroy does not remove the object at once, so the whole hierarchy stays active
        // until Unity performs the destruction.
        UnityEngine.Object.Destroy(targetObj);
    }

    public static void ForceActive(Transform trans)
    {
        trans.gameObject.SetActive(true);
        // Passing true includes inactive children, and the returned array also contains trans
        // itself.
        Transform[] childList = trans.GetComponentsInChildren<Transform>(true);
        foreach (var item in childList)
        {
            item.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Memory解放
    /// </summary>
    public static void ResetMemory()
    {
		// Unloads unreferenced assets, clears the asset-bundle cache, then forces a managed
		// garbage collection.
		Resources.UnloadUnusedAssets();
        Caching.CleanCache();
        GC.Collect();
    }

    /// <summary>
    /// 表示優先の値を指定する。
    /// </summary>
    /// <param name="in_parent"></param>
    /// <param name="in_addDepth"></param>
    public static void NguiAddDepth(this Transform in_parent, int in_addDepth)
    {
        // Extension method adding in_addDepth to every UIWidget among all descendants,
        // depth-first; the root itself is unchanged, and a negative value lowers depths.
        for (int i = 0; i < in_parent.childCount; i++)
        {
            var target = in_parent.GetChild(i);
            UIWidget wig = target.GetComponent<UIWidget>();
            if (wig != null)
            {
                wig.depth += in_addDepth;
            }
            if (target.childCount > 0)
            {
                NguiAddDepth(target, in_addDepth);
            }
        }
    }
    public static string SetGridSortNo(int in_sortNo, int in_digitCount = 2, GameObject in_objectDebugSearch = null)
    {
        // Zero-pads to in_digitCount digits: (7, 3) gives "007", (-7, 3) gives "-007", and (1234,
        // 2) gives "1234" since longer numbers are not cut.
        return string.Format("{0:D" + in_digitCount + "}", in_sortNo);
    }
    public static bool CheckAndGetDictinaryData(Dictionary<string, object> in_data, string in_keyName, out Dictionary<string, object> in_dicData, bool isDebugLog = false)
    {
        // True only for a non-empty nested dictionary; a missing key, a value of another type or
        // an empty dictionary all give false with a null out value. A null in_data throws.
        if (in_data.ContainsKey(in_keyName))
        {
            Dictionary<string, object> target = in_data[in_keyName] as Dictionary<string, object>;
            if (target != null && target.Count > 0)
            {
                in_dicData = target;
                return true;
            }
        }
        in_dicData = null;
        return false;
    }
    public static bool CheckAndGetListData(Dictionary<string, object> in_data, string in_keyName, out List<object> in_listData, bool isDebugLog = false)
    {
        // Same rule as CheckAndGetDictinaryData, but for a non-empty List<object>.
        if (in_data.ContainsKey(in_keyName))
        {
            List<object> target = in_data[in_keyName] as List<object>;
            if (target != null && target.Count > 0)
            {
                in_listData = target;
                return true;
            }
        }
        in_listData = null;
        return false;
    }

    /// <summary>
    /// 被っているコライダーを検知できるようにします。
    /// </summary>
    /// <param name="in_target">In_target.</param>
    public static void SetCameraMultiTouch(GameObject in_target, bool in_enable)
    {
        // Visits all descendants depth-first but not in_target itself, so a UICamera on the root
        // is left unchanged.
        Transform parent = in_target.transform;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform target = parent.GetChild(i);
            UICamera cam = target.GetComponent<UICamera>();
            if (cam != null)
            {
                cam.allowMultiTouch = in_enable;
            }
            if (target.childCount > 0)
            {
                SetCameraMultiTouch(target.gameObject, in_enable);
            }
        }
    }

    public static float ToRoundUp(float in_value, int in_digit)
    {
        // Rounds away from zero at in_digit decimals: 1.231 with 2 gives ceil(123.1)/100 = 1.24,
        // and -1.231 gives floor(-123.1)/100 = -1.24; a negative in_digit rounds at tens, hundreds
        // and so on.
        double pow = System.Math.Pow(10, in_digit);
        return (float)((in_value > 0) ? System.Math.Ceiling(in_value * pow) / pow : System.Math.Floor(in_value * pow) / pow);
    }

    public static void SetLayer(GameObject in_objTarget, LAYER_ID in_layerID = LAYER_ID.Default)
    {
        // Children are set before the object itself so the whole subtree ends on one layer; the
        // enum value is cast straight to the layer index.
        if (in_objTarget.transform.childCount > 0)
        {
            foreach (Transform target in in_objTarget.transform)
            {
                SetLayer(target.gameObject, in_layerID);
            }
        }
        in_objTarget.layer = (int)in_layerID;
    }

    public static T GetOrAddComponent<T>(Transform in_target) where T : Component
    {
        // A null target returns null; otherwise an existing component is reused and only a missing
        // one is added.
        if (in_target == null)
        {
            return null as T;
        }
        T res = in_target.gameObject.GetComponent<T>();
        if (res == null)
        {
            res = in_target.gameObject.AddComponent<T>();
        }
        return res;
    }

    /// <summary>
    /// 基準画面比率に対する縮小率を返す
    /// </summary>
    public static float GetScalingSize()
    {
        // Screen height/width over the reference ratio, rounded to two decimals and clamped to
        // MIN_RATIO..1. With a reference ratio of 1.5, a 2048x1536 portrait screen gives 1.333/1.5
        // = 0.889, rounded to 0.89; taller screens return 1 and very wide ones 0.85.
        double ratio = (float)Screen.height / (float)Screen.width;
        double justRatio = gameConfig.JUST_SCREEN_SIZE.y / gameConfig.JUST_SCREEN_SIZE.x;
        double scale = ratio / justRatio;
        float result = (float)System.Math.Round(scale, 2, MidpointRounding.AwayFromZero);
        if (result < MIN_RATIO)
        {
            result = MIN_RATIO;
        }
        if (result > 1f)
        {
            return 1f;
        }
        return result;
    }

    /// <summary>
    /// 子階層から指定名のGameObjectをすべて取得する
    /// </summary>
    public static List<GameObject> FindRecursion(GameObject in_obj, string in_searchName)
    {
        // Depth-first over descendants only; a match is added before any matches inside it, and
        // in_obj itself is never tested.
        List<GameObject> result = new List<GameObject>();
        foreach (Transform child in in_obj.transform)
        {
            if (child.gameObject.name == in_searchName)
            {
                result.Add(child.gameObject);
            }
            if (child.childCount > 0)
            {
                result.AddRange(FindRecursion(child.gameObject, in_searchName));
            }
        }
        return result;
    }

    /// <summary>
    /// Values are Unity layer indices that SetLayer casts straight into GameObject.layer.
    /// </summary>
    public enum LAYER_ID
    {
        // 全消しする際は、以下で実行してください。Schla3DTouchLayer
        // http://forum.unity3d.com/threads/removing-layers-in-watson.130522/
        // デフォルトはUINGUIとくるくると一緒。ゲームオブジェクトを作るとデフォルトになるのでここにEnumは記載しません

        NoSetting        = 99999999, // 設定無しを許可しないように
        Default          = 0,
        TransparentFx    = 1,
        IgnoreRaycast    = 2,
        Water            = 4,
        UI               = 5,
        DemoLayer        = 8,
        QuestLayer       = 9,
        QuestLayer2      = 10,
        NGUI_3D          = 11,
        NGUI_3D_upper    = 12,
        NGUI_2D          = 13,
        BackGround       = 14,
        FrontLayer       = 15,
        ModalLayer       = 16,
        ForGround        = 17,
        TourLayer        = 18,
        OtoGameFG        = 20,
        OtoGameUI        = 21,
        OtoGame          = 22,
        OtoGameCharacter = 23,
        OtoGameBG        = 24,
        OtoGameInvisible = 25,
        OtoGameParticle  = 26,
        OtoGameLine      = 27,
        OtoGameWall      = 28,
        Room             = 30,
        Avatar           = 31,
    }

    /// <summary>
    /// ウェブサーバーから返却される日時文字列のパターン
    /// 記載の日付をフォーマットで処理する
    /// </summary>
    public enum FormatDateReplaceOption : int
    {
        /// <summary>
        /// Each option fixes which values fill the placeholders. formatTimeString handles Dhm, D,
        /// h, m, s, hm, hms00, ms00 and ms, while formatDateString handles YMDhm, YMDh, YMD, MDhm,
        /// MDWhm, hm and ms.
        /// </summary>
        YMDhm = 0, // {0}年{1}月{2}日 {3}:{4}
        YMDh = 1, // {0}年{1}月{2}日 {3}
        YMD = 2, // {0}年{1}月{2}日
        MDhm = 3, // {0}月{1}日{2}:{3}
        MDWhm = 4, // {0}月{1}日{2}{3}:{4}
        Dhm = 5, // {0}日{1}:{2}
        D = 6, // {0}日
        h = 7,  // {0}時間
        m = 8, // {0}分
        s = 9, // {0}秒
        hm = 10, // {0}:{1}
        hms00 = 11, // 00:00:00
        ms00 = 12, // 00:00
        ms = 13, // 0:0
    }

    /// <summary>
    /// Androidランタイムパーミッション処理
    /// </summary>
    public static void AndroidRuntimePermissionProcess(common_Controller controller, string windowTitle, string windowMessage,
													   string firstKeyName, string permissionName, int sdkVersion,
													   Action callbackSuccess, Action callbackFailed, Action callbackPermission)
	{
		// If the permission is already granted, or the SDK is below sdkVersion, callbackSuccess
		// runs at once. Otherwise an OK window explains the need. On OK the permission is
		// requested if Android wants a rationale or the PlayerPrefs flag under firstKeyName shows
		// no earlier request. With the flag set and no rationale wanted, callbackFailed runs
		// instead.
		IsAndroidPermissionProcess = false;
		if (!CheckAndroidPermission(permissionName, sdkVersion))
		{
            controller.popOKWindow(windowMessage, delegate
            {
                if (ShouldShowRequestPermissionRationale(permissionName, sdkVersion))
                {
                    // Records that a request has been made, which the else branch reads on later
                    // calls.
                    PlayerPrefs.SetInt(firstKeyName, 1);
                    // requestPermissions answers asynchronously, so callbackPermission runs right
                    // after the request is sent, not after the user's choice.
                    RequestPermission(new string[] { permissionName }, sdkVersion);
                    IsAndroidPermissionProcess = true;
                    if (callbackPermission != null)
                    {
                        callbackPermission();
                    }
                }
                else
                {
                    // With no rationale wanted and the flag already set, the user is taken to have
                    // declined before, so only callbackFailed is called.
                    int popCount = PlayerPrefs.GetInt(firstKeyName, 0);
                    if (popCount == 0)
                    {
                        PlayerPrefs.SetInt(firstKeyName, 1);
                        RequestPermission(new string[] { permissionName }, sdkVersion);
                        IsAndroidPermissionProcess = true;
                        if (callbackPermission != null)
                        {
                            callbackPermission();
                        }
                    }
                    else
                    {
                        if (callbackFailed != null)
                        {
                            callbackFailed();
                        }
                    }
                }

            }, windowTitle);
        }
		else
		{
            if (callbackSuccess != null)
            {
                callbackSuccess();
            }
        }
	}

	/// <summary>
	/// Android SDKのバージョンを返す
	/// </summary>
	public static int GetAndroidSdkVersion()
	{
		int apiLevel = 0;
		// Reads android.os.Build.VERSION.SDK_INT through JNI; the using block disposes the Java
		// class reference.
		using (AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION"))
		{
			apiLevel = version.GetStatic<int>("SDK_INT");
		}
		return apiLevel;
	}

	/// <summary>
	/// パーミッションをチェックする
	/// </summary>
	/// <returns>true : OK, false : NG</returns>
	public static bool CheckAndroidPermission(string permission, int validitySdkVersion)
	{
		// Below validitySdkVersion the permission counts as granted. Otherwise
		// ContextCompat.checkSelfPermission is asked; 0 is Android's PERMISSION_GRANTED and any
		// other state returns false. The support-library class must exist on the Java side.
		if (IsAndroidMOrGreater(validitySdkVersion))
		{
			// パーミッションチェック
			using (AndroidJavaClass compat = new AndroidJavaClass("android.support.v4.content.ContextCompat"))
			{
				int state;
				using (AndroidJavaObject activity = GetCurrentActivity())
				{
					state = compat.CallStatic<int>("checkSelfPermission", activity, permission);
				}
				if (state == 0)
				{
					return true;
				}
			}
		}
		else
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 現在実行中のActivityを返す
	/// </summary>
	public static AndroidJavaObject GetCurrentActivity()
	{
		using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			// The returned AndroidJavaObject belongs to the caller, which disposes it, as the
			// callers here do with using.
			return unity.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	/// <summary>
	/// Android Mバージョン以上の判定
	/// </summary>
	public static bool IsAndroidMOrGreater(int validitySdkVersion)
	{
		int sdkVersion = Utility.GetAndroidSdkVersion();
		// The threshold is passed in, so the result reflects Android M only when callers pass 23,
		// the API level of Android M.
		if (sdkVersion >= validitySdkVersion)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// パーミッション要求の根拠を表示するべきかをチェックする
	/// </summary>
	/// <returns>true：要求を表示する, false : 要求しない</returns>
	public static bool ShouldShowRequestPermissionRationale(string permission, int validitySdkVersion)
	{
		// Returns false below validitySdkVersion without touching the activity; otherwise
		// Android's answer is returned.
		if (IsAndroidMOrGreater(validitySdkVersion))
		{
			using (AndroidJavaObject activity = Utility.GetCurrentActivity())
			{
				return activity.Call<bool>("shouldShowRequestPermissionRationale", permission);
			}
		}
		return false;
	}

	/// <summary>
	/// パーミッションを要求する
	/// </summary>
	public static void RequestPermission(string[] permissiions, int validitySdkVersion)
	{
		if (IsAndroidMOrGreater(validitySdkVersion))
		{
			using (AndroidJavaObject activity = Utility.GetCurrentActivity())
			{
				// Request code 0 is passed; below validitySdkVersion nothing is requested.
				activity.Call("requestPermissions", permissiions, 0);
			}
		}
	}

}
