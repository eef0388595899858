using System;
using System.Collections;
using System.Text;
using UnityEngine;

public  class PlatformsUlti {
    const string patten = "|";
	public const string DESKey = "CHANGEME";
    public static string CurrentTime()
    {
        DateTime now = DateTime.Now;
        string year = now.Year.ToString();
        string month = now.Month.ToString("00");
        string day = now.Day.ToString("00");
        string hour = now.Hour.ToString("00");
        string minute = now.Minute.ToString("00");
        string time = year + month + day + hour + minute;
        return time;
    }

    public static string PlatformName
    {
        get
        {
            return "YYH";
        }
    }

    public static string ToTransData(params object[] args)
    {
        ArrayList tmp = new ArrayList();
        foreach (object s in args)
        {
            tmp.Add(s);
        }
        string output = MiniJSON.jsonEncode(tmp);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(output);
        string encoded = System.Convert.ToBase64String(bytes);
        return encoded;
    }

    public static string Str4Random()
    {
        int length = 4;
        string lowerStrPool = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        string upperStrPool = "0123456789";
        string mixStrPool = lowerStrPool + upperStrPool;
        StringBuilder sb = new StringBuilder(length);
        for (int i = 0; i < length; i++)
        {
            int dataLength = UnityEngine.Random.Range(0, mixStrPool.Length);
            char c = mixStrPool[dataLength];
            sb.Append(c);
        }
        sb.Append(lowerStrPool[UnityEngine.Random.Range(0, lowerStrPool.Length)]);
        sb.Append(upperStrPool[UnityEngine.Random.Range(0, upperStrPool.Length)]);
        string outStr = sb.ToString().Substring(0, 4);
        return outStr;
    }
    //DESSgin
    public static string DESSgin(string time)
    {
        string encrypted;
        string patten = "COINSAGA";
        string name = PlatformName;
        string value = patten + "|" + name.ToString() + "|" + time;
        DESTool.MYDES run = new DESTool.MYDES();
        encrypted = run.Encrypt(value, DESKey);
        return encrypted;
    }

    public static string DESSginRegister(string username, string login_id, string platformid, string time)
    {
        string encrypted;
        string value = username + "|" + login_id + "|" + platformid.ToString() + "|" + time;
        DESTool.MYDES run = new DESTool.MYDES();
        encrypted = run.Encrypt(value, DESKey);
        return encrypted;
    }

}
