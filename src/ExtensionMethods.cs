/*
 * Extension helpers for the game's own code. They convert between bool, int, long, string and the
 * anti-cheat obscured types, and map world points to UI camera space. They also abbreviate and
 * format numbers, compress text with GZip into bytes or length-prefixed Base64, and encode
 * fixed-size option flag arrays as comma-separated text. The pairs whose formats must agree are
 * ToCompress with ToStringData, ToZip with ToUnZip, and each ToItemSortOption or ToItemSellOption
 * encoder with its parser.
 */
using Server1;
using System;
using System.Text;
using Unity.IO.Compression;
using System.IO;
using UnityEngine;

namespace ExtensionMethod { } // imported by WWWManager and AccountItem; ExtensionMethods itself stays global

public static class ExtensionMethods
{
    public static int ToInt(this bool b)
    {
        return b ? 1 : 0;
    }

    public static int ToInt(this CodeStage.AntiCheat.ObscuredTypes.ObscuredBool b)
    {
        return b ? 1 : 0;
    }

    public static int ToInt(this eUnitPosition p)
    {
        return (int)p;
    }

    public static int ToInt(this CodeStage.AntiCheat.ObscuredTypes.ObscuredInt i)
    {
        return (int)i;
    }

    public static long ToLong(this bool b)
    {
        return b ? 1 : 0;
    }

    public static bool ToBool(this int i)
    {
        return i == 0 ? false : true;
    }

    /// <summary>
    /// Goes through int.Parse, so "0" gives false, any other integer gives true, and non-numeric
    /// text throws instead of returning false.
    /// </summary>
    public static bool ToBool(this string s)
    {
        return ToBool(int.Parse(s));
    }

    public static bool ToBool(this long i)
    {
        return i == 0 ? false : true;
    }

    /// <summary>
    /// Projects the world point through the main camera to screen pixels, then unprojects it with
    /// the UI camera, so a UI element placed at the result sits over that world point.
    /// </summary>
    public static Vector2 ToUIPosFromWorldPos(this Vector2 v)
    {
        Vector3 screenPos = SingletonMono_Destroyable<UIManager>.Instance.mainCamera.WorldToScreenPoint(v);
        Vector2 worldPos = SingletonMono_Destroyable<UIManager>.Instance.uiCamera.ScreenToWorldPoint(screenPos);
        return worldPos;
    }

    public static Vector2 ToUIPosFromWorldPos(this Vector3 v)
    {
        return v.ToVector2().ToUIPosFromWorldPos();
    }

    public static Vector2 ToVector2(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static string ToNumberFormat(this int i)
    {
        return Util.GetNumberFormat(i);
    }

    /// <summary>
    /// Works through the float's string form: 3f prints as "3", parses as an int and gets Util's
    /// formatting, while 3.5f prints as "3.5", fails TryParse and comes back unformatted.
    /// </summary>
    public static string ToNumberFormat(this float f)
    {
        int i;
        bool b = int.TryParse(f.ToString(), out i);
        if (b)
            return Util.GetNumberFormat(i);
        return f.ToString();
    }

    public static string ToNumberFormat(this long i)
    {
        return Util.GetNumberFormat(i);
    }

    public static string ToAbbFormat(this int i, bool toAbs = true)
    {
        return ToAbbFormat((long)i, toAbs);
    }

    /// <summary>
    /// Divides by the largest power of 1000 not above the value and appends a letter, a for
    /// thousands through e for 10^15. E.g., 1500 gives 1.5 and "1.5a", while 250000 gives 250,
    /// which ToDecimalPointFormat prints with no decimal as "250a". Values of 10^18 or more print
    /// as plain digits.
    /// </summary>
    public static string ToAbbFormat(this long i, bool toAbs = true)
    {
        string str = string.Empty;
        if (toAbs)
            i = Math.Abs(i);
        if (i < 1000)
        {
            str = i.ToString();
        }
        else if (i < 1000 * 1000)
        {
            str = (i / ((float)1000)).ToDecimalPointFormat(1) + "a";
        }
        else if (i < 1000 * 1000 * 1000)
        {
            str = (i / ((float)1000 * 1000)).ToDecimalPointFormat(1) + "b";
        }
        else if (i < 1000L * 1000L * 1000L * 1000L)
        {
            str = (i / ((float)1000 * 1000 * 1000)).ToDecimalPointFormat(1) + "c";
        }
        else if (i < 1000L * 1000L * 1000L * 1000L * 1000L)
        {
            str = (i / ((float)1000 * 1000 * 1000 * 1000)).ToDecimalPointFormat(1) + "d";
        }
        else if (i < 1000L * 1000L * 1000L * 1000L * 1000L * 1000L)
        {
            str = (i / ((float)1000 * 1000 * 1000 * 1000 * 1000)).ToDecimalPointFormat(1) + "e";
        }
        else
        {
            str = i.ToString();
        }
        return str;
    }

    /// <summary>
    /// Keeps the sign, writes values under 100000 in full through Util.GetNumberFormat, and
    /// abbreviates only from there; e.g., 2500000 becomes "2.5b". Negative values always take the
    /// first branch, and values of 1e15 or more print as raw digits.
    /// </summary>
    public static string ToAssetAbbFormat(this long i)
    {
        string str = string.Empty;

        if (i < 1e5)
        {
            str = Util.GetNumberFormat(i);
        }
        else if (i < 1e6)
        {
            str = (i / 1e3f).ToDecimalPointFormat(1) + "a";
        }
        else if (i < 1e9)
        {
            str = (i / 1e6f).ToDecimalPointFormat(1) + "b";
        }
        else if (i < 1e12)
        {
            str = (i / 1e9f).ToDecimalPointFormat(1) + "c";
        }
        else if (i < 1e15)
        {
            str = (i / 1e12f).ToDecimalPointFormat(1) + "d";
        }
        else
        {
            str = i.ToString();
        }
        return str;
    }

    /// <summary>
    /// Steps by 1024 with two decimals; e.g., 1536 lies between 1024 and 1024², so it prints
    /// 1536/1024 as "1.50kb". Anything of 1024³ or more stays in gb.
    /// </summary>
    public static string GetByteUnit(this long i)
    {
        if (i < 1024)
        {
            return string.Format("{0:n2}b", i);
        }
        else if (i < Mathf.Pow(1024, 2f))
        {
            return string.Format("{0:n2}kb", i / Mathf.Pow(1024, 1f));
        }
        else if (i < Mathf.Pow(1024, 3f))
        {
            return string.Format("{0:n2}mb", i / Mathf.Pow(1024, 2f));
        }
        else
        {
            return string.Format("{0:n2}gb", i / Mathf.Pow(1024, 3f));
        }
    }


    public static string ToNumberFormat(this CodeStage.AntiCheat.ObscuredTypes.ObscuredInt i)
    {
        return Util.GetNumberFormat(i);
    }

    public static string ToNumberFormat(this CodeStage.AntiCheat.ObscuredTypes.ObscuredLong i)
    {
        return Util.GetNumberFormat(i);
    }

    public static DateTime ToDateTime(this string s)
    {
        return DateTime.Parse(s);
    }

    public static DateTime ToDateTime(this CodeStage.AntiCheat.ObscuredTypes.ObscuredString s)
    {
        return DateTime.Parse(s);
    }

    public static byte[] ToCompress(this string s)
    {
        var bytes = Encoding.UTF8.GetBytes(s);

        byte[] b;
        using (var msi = new MemoryStream())
        {
            using (var gs = new GZipStream(msi, CompressionMode.Compress))
            {
                gs.Write(bytes, 0, bytes.Length);
            }
            // ToArray runs after the GZip block has closed, so the compressor has written its
            // final data.
            b = msi.ToArray();
        }
        return b;
    }

    public static byte[] ToCompress(this byte[] bytes)
    {
        byte[] b;
        using (var msi = new MemoryStream())
        {
            using (var gs = new GZipStream(msi, CompressionMode.Compress))
            {
                gs.Write(bytes, 0, bytes.Length);
            }
            b = msi.ToArray();
        }
        return b;
    }
    
    /// <summary>
    /// Reverses ToCompress by reading 4096 bytes at a time until Read returns 0, then decodes
    /// everything as UTF-8.
    /// </summary>
    public static string ToStringData(this byte[] bytes)
    {
        string s = string.Empty;
        using (var msi = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
        {
            var buffer = new byte[4096];
            using (var msoutput = new MemoryStream())
            {
                int readSize = 0;
                do
                {
                    readSize = msi.Read(buffer, 0, 4096);
                    if (readSize > 0)
                    {
                        msoutput.Write(buffer, 0, readSize);
                    }
                }
                while (readSize > 0);

                s = Encoding.UTF8.GetString(msoutput.ToArray());
            }
        }
        return s;
    }

    public static string ToDecompress(this string s)
    {
        return s;
    }

    /// <summary>
    /// The Base64 output holds a 4-byte prefix with the uncompressed UTF-8 length, followed by the
    /// GZip data; e.g., "abc" is 3 bytes, so the prefix is BitConverter's bytes for 3 in the
    /// machine's byte order.
    /// </summary>
    public static string ToZip(this string s)
    {
        byte[] buffer = Encoding.UTF8.GetBytes(s);
        var memoryStream = new MemoryStream();
        // leaveOpen is true so memoryStream can still be rewound and read after the GZip stream is
        // disposed.
        using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
        {
            gZipStream.Write(buffer, 0, buffer.Length);
        }

        memoryStream.Position = 0;

        var compressedData = new byte[memoryStream.Length];
        memoryStream.Read(compressedData, 0, compressedData.Length);

        var gZipBuffer = new byte[compressedData.Length + 4];
        System.Buffer.BlockCopy(compressedData, 0, gZipBuffer, 4, compressedData.Length);
        System.Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gZipBuffer, 0, 4);
        return Convert.ToBase64String(gZipBuffer);
    }

    /// <summary>
    /// Reverses ToZip by reading the length prefix, then filling a buffer of exactly that size. The
    /// loop ends when the buffer is full or Read returns 0, so a shorter stream leaves zero bytes
    /// at the end of the decoded text.
    /// </summary>
    public static string ToUnZip(this string s)
    {
        byte[] gZipBuffer = Convert.FromBase64String(s);
        using (var memoryStream = new MemoryStream())
        {
            int dataLength = BitConverter.ToInt32(gZipBuffer, 0);
            memoryStream.Write(gZipBuffer, 4, gZipBuffer.Length - 4);
            var buffer = new byte[dataLength];
            memoryStream.Position = 0;

            using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
            {
                int n, t = 0;
                while (t < buffer.Length && (n = gZipStream.Read(buffer, t, buffer.Length - t)) > 0) t += n;
            }
            return Encoding.UTF8.GetString(buffer);
        }
    }

    /// <summary>
    /// Writes exactly the first six flags as 1 or 0, each followed by a comma, e.g. "1,0,0,1,1,0,";
    /// arrays with fewer than six entries throw.
    /// </summary>
    public static string ToItemSortOption(this bool[] array)
    {
        string retVal = string.Empty;
        for (int i = 0; i < 6; i++)
        {
            retVal += ToInt(array[i]) + ",";
        }
        return retVal;
    }
    /// <summary>
    /// The trailing comma adds a seventh empty piece that is ignored; any piece other than "0"
    /// reads as true, and text with fewer than six pieces throws.
    /// </summary>
    public static bool[] ToItemSortOption(this string option)
    {
        bool[] retVal = new bool[6];
        string[] s = option.Split(',');
        for (int i = 0; i < 6; i++)
        {
            retVal[i] = (s[i] == "0") ? false : true;
        }
        return retVal;
    }

    public static string ToItemSellOption(this bool[] array)
    {
        string retVal = string.Empty;
        for (int i = 0; i < 7; i++)
        {
            retVal += ToInt(array[i]) + ",";
        }
        return retVal;
    }
    public static bool[] ToItemSellOption(this string option)
    {
        bool[] retVal = new bool[7];
        string[] s = option.Split(',');
        for (int i = 0; i < 7; i++)
        {
            retVal[i] = (s[i] == "0") ? false : true;
        }
        return retVal;
    }

    /// <summary>
    /// Takes hours and converts them to seconds (2 hours is 7200). It shows only the largest
    /// non-zero unit among day, hour, min and sec, and clamps seconds to be non-negative.
    /// </summary>
    public static string ToHourToRemainTime(this long i)
    {
        string str = string.Empty;
        long s = i * 60 * 60;
        RemainTimeInfo remainTimeInfo = Util.GetRemainTimeInfo(s);
        if (remainTimeInfo.day > 0)
        {
            str = string.Format("{0}일간", remainTimeInfo.day, remainTimeInfo.hour);
        }
        else if (remainTimeInfo.hour > 0)
        {
            str = string.Format("{0}시간", remainTimeInfo.hour);
        }
        else if (remainTimeInfo.min > 0)
        {
            str = string.Format("{0}분간", remainTimeInfo.min);
        }
        else
        {
            str = string.Format("{0}초간", Mathf.Clamp(remainTimeInfo.sec, 0, int.MaxValue));
        }

        return str;
    }

    /// <summary>
    /// For positive values this keeps about three significant figures: 123.4 gives "123", 12.34
    /// gives "12.3" and 1.234 gives "1.23". count matters only when it is 0, which forces no
    /// decimals, and negative values always get two decimals.
    /// </summary>
    public static string ToFormat(this float value, int count = 2)
    {
        if (value == 0)
            return "0";
        
        if (count == 0)
            return string.Format("{0:F0}", value);
        
        if (value >= 100)
            return string.Format("{0:F0}", value);
        
        if (value >= 10)
            return string.Format("{0:F1}", value);
        
        return string.Format("{0:F2}", value);
    }

    /// <summary>
    /// Adds decimals as the value shrinks: 0.05 gives "0.05", 0.005 gives "0.005" and 0.0005 gives
    /// "0.0005", while anything from 0.1 up gets one decimal. Negative values are below 0.001, so
    /// they always get four.
    /// </summary>
    public static string ToDecimalPointFormat(this float value)
    {
        if (value == 0)
            return "0";

        if (value < 1)
        {
            if(value < 0.1f)
            {
                if (value < 0.01f)
                {
                    if (value < 0.001f)
                    {
                        return string.Format("{0:F4}", value);
                    }
                    else
                    {
                        return string.Format("{0:F3}", value);
                    }
                }
                else
                {
                    return string.Format("{0:F2}", value);
                }
            }
            else
            {
                return string.Format("{0:F1}", value);
            }
            
        }
        else 
        {
            return string.Format("{0:F1}", value);
        }
    }

    /// <summary>
    /// digit sets the precision. 0 floors (2.9 gives "2"), 1 gives one decimal except above 99
    /// where none is shown (150.3 gives "150"), 2 gives two, and any other value gives three.
    /// </summary>
    public static string ToDecimalPointFormat(this float value, int digit)
    {
        if (value == 0)
            return "0";
        if (digit == 0)
            return Mathf.FloorToInt(value).ToString();
        if (digit == 1)
        {
            if (value > 99)
                return string.Format("{0:F0}", value);
            return string.Format("{0:F1}", value);
        }
        else if (digit == 2)
            return string.Format("{0:F2}", value);
        return string.Format("{0:F3}", value);
       
    }

    /// <summary>
    /// Repeatedly scales the fractional part by 10 and drops its integer part until nothing is
    /// left. E.g., 2.25 leaves 0.25, then 0.5, then 0, giving 2. The count follows the float's
    /// binary value, not its printed form.
    /// </summary>
    public static int GetDecimalPlaces(float n)
    {
        n = System.Math.Abs(n);
        n -= (int)n;
        int decimalPlaces = 0;
        while (n > 0)
        {
            decimalPlaces++;
            n *= 10;
            n -= (int)n;
        }
        return decimalPlaces;
    }

    /// <summary>
    /// Removes comma group separators first, so "1,234" parses to 1234; any other non-digit text
    /// still makes int.Parse throw.
    /// </summary>
    public static int ToInt(this string s)
    {
        s = s.Replace(",", string.Empty);
        return int.Parse(s);
    }
    public static long ToLong(this string s)
    {
        s = s.Replace(",", string.Empty);
        return long.Parse(s);
    }

    /// <summary>
    /// The cast truncates toward zero: 2.7 gives 2 and -2.7 gives -2.
    /// </summary>
    public static int ToInt(this float v)
    {
        return (int)v;
    }
}
