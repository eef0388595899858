/*
 * Static helpers that build a minute-precision local timestamp, pack arbitrary arguments as Base64
 * JSON and draw a short random string. They also make two signatures by joining fields with | and
 * encrypting the result through DESTool.MYDES under DESKey.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public  class PlatformsUlti {
    const string patten = "|";
	public const string DESKey = "CHANGEME";
    /// <summary>
    /// Pads every part except the year to two digits: month 3 and minute 7 become 03 and 07, giving
    /// twelve characters with a four-digit year.
    /// </summary>
    public static string CurrentTime()
    {
        DateTime now = DateTime.Now;
        string year = now.Year.ToString();
        string month = now.Month.ToString("00");
        string day = now.Day.ToString("00");
        string hour = now.Hour.ToString("00");
        string minute = now.Minute.ToString("00");
        return year + month + day + hour + minute;
    }

    public static string PlatformName
    {
        get
        {
            return "YYH";
        }
    }

    /// <summary>
    /// Keeps the argument order in a JSON array, then encodes it as UTF-8 and Base64, so the result
    /// is plain ASCII.
    /// </summary>
    public static string ToTransData(params object[] args)
    {
        ArrayList tmp = new ArrayList();
        foreach (object s in args)
        {
            tmp.Add(s);
        }
        string output = MiniJSON.jsonEncode(tmp);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(output);
        return System.Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// Returns four characters, each drawn uniformly from the 62 letters and digits; Substring(0,
    /// 4) keeps only those first four.
    /// </summary>
    public static string Str4Random()
    {
        int length = 4;
        string letterStrPool = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        string digitStrPool = "0123456789";
        string mixStrPool = letterStrPool + digitStrPool;
        StringBuilder sb = new StringBuilder(length);
        for (int i = 0; i < length; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, mixStrPool.Length);
            char c = mixStrPool[randomIndex];
            sb.Append(c);
        }
        sb.Append(letterStrPool[UnityEngine.Random.Range(0, letterStrPool.Length)]);
        sb.Append(digitStrPool[UnityEngine.Random.Range(0, digitStrPool.Length)]);
        return sb.ToString().Substring(0, 4);
    }
    //DESSgin
    public static string DESSgin(string time)
    {
        // This local variable hides the class constant of the same name, so the signed text starts
        // with this literal, then PlatformName and the time.
        string patten = "COINSAGA";
        string value = patten + "|" + PlatformName + "|" + time;
        DESTool.MYDES run = new DESTool.MYDES();
        return run.Encrypt(value, DESKey);
    }

    public static string DESSginRegister(string username, string login_id, string platformid, string time)
    {
        // A null username, login_id or time joins as empty, but a null platformid throws at
        // ToString.
        string value = username + "|" + login_id + "|" + platformid.ToString() + "|" + time;
        DESTool.MYDES run = new DESTool.MYDES();
        return run.Encrypt(value, DESKey);
    }

}
