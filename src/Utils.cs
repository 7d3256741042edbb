/*
 * Static helpers for a Unity app: a network reachability check, timer formatting, texture and byte
 * file I/O, XML persistence passed through Crypto, string encodings of dictionaries and lists, and
 * a scanline flood fill. SerializeToXMLFile and DeserializeFromXMLFile are a pair: the writer
 * serializes T to XML, runs the text through Crypto.encryptData and writes it, and the reader
 * undoes those steps with Crypto.decryptData. A file must therefore be written by the first to be
 * read by the second. GetResourcesPath picks the per-platform folder that the save helpers create
 * on demand. The private flood-fill helpers work on a row-major Color32 array and pass horizontal
 * PointsRegion spans through a queue.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Collections;

public class Utils{

    /** Timeout variable for connection request.*/
    public const int TIMEOUT = 10000;

    /// <summary>
    /// Returns false only when Unity reports NotReachable. Any exception thrown while reading
    /// reachability is also reported as not connected rather than passed on.
    /// </summary>
    public static bool IsConnected()
    {
        try
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Internet is not available.");
                return false;
            }
            return true;
        }
        catch (UnityException)
        {
            Debug.Log("Internet is not available.");
            return false;
        }
        catch (Exception)
        {
            Debug.Log("Internet is not available.");
            return false;
        }
    }

    /// <summary>
    /// Formats seconds as "mm:ss:fff", or "ss:fff" when under a minute. For example, 75.5 gives
    /// minutes 1 and seconds 15. Milliseconds start as (75.5-15)*1000 = 60500, and stripping whole
    /// thousands leaves 500, so the result is "01:15:500". For 5.25 the result is "05:250".
    /// </summary>
    public static string GetTime(float timer)
    {
        int minutes = Mathf.FloorToInt(timer / 60f);
        int seconds = Mathf.FloorToInt(timer - minutes * 60);
        // timer - seconds still contains the whole minutes, so this value can exceed 1000 and
        // needs the reduction below.
        int milliseconds = Mathf.FloorToInt((timer - seconds) * 1000f);
        if (milliseconds > 1000)
        {
            milliseconds -= milliseconds / 1000 * 1000;
        }
        if (minutes > 0)
        {
            return string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milliseconds);
        }
        return string.Format("{0:00}:{1:000}", seconds, milliseconds);
    }

    public static Texture2D LoadTextureFromFile(string filePath)
    {
        // The 1x1 size is only a placeholder, because LoadImage resizes the texture to the decoded
        // image's dimensions.
        Texture2D texture = new Texture2D(1, 1);
        texture.LoadImage(File.ReadAllBytes(filePath));
        return texture;
    }

    /// <summary>
    /// Ensures the resources folder exists, because writePath is usually under it. Returns false
    /// without writing when the file exists and overWrite is false. Serializer and encryption
    /// exceptions are not caught here, unlike in DeserializeFromXMLFile.
    /// </summary>
    public static bool SerializeToXMLFile<T>(string writePath, object serializableObject, bool overWrite = true)
    {
        if (!Directory.Exists(GetResourcesPath()))
        {
            Debug.Log("Creating Resources Directory");
            Directory.CreateDirectory(GetResourcesPath());
        }
        if (File.Exists(writePath) && !overWrite)
        {
            return false;
        }
        // The serializer is built for T, not for the runtime type of serializableObject, so the
        // object must be serializable as T.
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        TextWriter textWriter = new StringWriter();
        serializer.Serialize(textWriter, serializableObject);
        string encrypted = Crypto.encryptData(textWriter.ToString());
        using (FileStream fileStream = File.Create(writePath))
        {
            StreamWriter streamWriter = new StreamWriter(fileStream);
            streamWriter.Write(encrypted);
            streamWriter.Close();
        }
        textWriter.Close();
        return true;
    }

    /// <summary>
    /// A missing file and any failure while decrypting or parsing both yield default(T), so callers
    /// cannot tell an absent file from an unreadable one.
    /// </summary>
    public static T DeserializeFromXMLFile<T>(string readPath)
    {
        try
        {
            if (!File.Exists(readPath))
            {
                return default(T);
            }
            StreamReader streamReader = new StreamReader(readPath);
            TextReader textReader = new StringReader(Crypto.decryptData(streamReader.ReadToEnd()));
            streamReader.Close();
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            return (T)serializer.Deserialize(textReader);
        }
        catch (Exception)
        {
            return default(T);
        }
    }

    /// <summary>
    /// Joins entries as key:value separated by '@'. For example, {a:1, b:2} gives "a:1@b:2". A null
    /// or empty dictionary gives null, not an empty string. A lossless round trip through
    /// ConvertFromStringToMap needs keys and values that contain neither separator.
    /// </summary>
    public static string ConvertFromMapToString<T, U>(Dictionary<T, U> dic)
    {
        char entrySeparator = '@';
        char keyValueSeparator = ':';
        string result = null;
        if (dic != null)
        {
            foreach (KeyValuePair<T, U> pair in dic)
            {
                if (result != null)
                {
                    result += entrySeparator;
                }
                else
                {
                    result = string.Empty;
                }
                result = result + pair.Key.ToString() + keyValueSeparator + pair.Value.ToString();
            }
        }
        return result;
    }

    /// <summary>
    /// Reverses ConvertFromMapToString. A null or empty string gives null. For a repeated key, the
    /// later entry overwrites the earlier one.
    /// </summary>
    public static Dictionary<string, string> ConvertFromStringToMap(string str)
    {
        char entrySeparator = '@';
        char keyValueSeparator = ':';
        Dictionary<string, string> result = null;
        if (str != null && str.Length > 0)
        {
            result = new Dictionary<string, string>();
            string[] entries = str.Split(entrySeparator);
            foreach (string entry in entries)
            {
                string[] keyValue = entry.Split(keyValueSeparator);
                // An entry with no ':' leaves keyValue with a single element, so this indexing
                // throws IndexOutOfRangeException. Text after a second ':' is dropped.
                result[keyValue[0]] = keyValue[1];
            }
        }
        return result;
    }

    /// <summary>
    /// Joins items with '@'. An empty or null list gives null.
    /// </summary>
    public static string ConvertFromListToString<T>(List<T> list)
    {
        char separator = '@';
        string result = null;
        if (list != null)
        {
            foreach (T item in list)
            {
                if (result != null)
                {
                    result += separator;
                }
                else
                {
                    result = string.Empty;
                }
                result += item.ToString();
            }
        }
        return result;
    }

    public static List<string> ConvertFromStringToList(string str)
    {
        char separator = '@';
        List<string> result = null;
        if (str != null && str.Length > 0)
        {
            result = new List<string>();
            string[] items = str.Split(separator);
            foreach (string item in items)
            {
                result.Add(item);
            }
        }
        return result;
    }

    public static string GetStreamingAssetsPath()
    {
        return Application.streamingAssetsPath;
    }

    /// <summary>
    /// Mobile players write under persistentDataPath, and editors and other platforms write under
    /// dataPath. The trailing slash lets callers append a file name directly.
    /// </summary>
    public static string GetResourcesPath()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return Application.persistentDataPath + "/Resources/";
            case RuntimePlatform.IPhonePlayer:
                return Application.persistentDataPath + "/Resources/";
            case RuntimePlatform.WindowsEditor:
                return Application.dataPath + "/Resources/";
            case RuntimePlatform.OSXEditor:
                return Application.dataPath + "/Resources/";
            default:
                return Application.dataPath + "/Resources/";
        }
    }

    public static void SaveFileFromTexture(Texture2D texture, string filePath)
    {
        if (!Directory.Exists(GetResourcesPath()))
        {
            Debug.Log("Creating Directory");
            Directory.CreateDirectory(GetResourcesPath());
        }
        // FileMode.Create below truncates an existing file, so the PNG always replaces the
        // previous content.
        byte[] bytes = texture.EncodeToPNG();
        FileStream fileStream = new FileStream(filePath, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fileStream);
        writer.Write(bytes);
        fileStream.Close();
    }

    public static void SaveFileFromBytes(byte[] bytes, string filePath)
    {
        FileStream fileStream = new FileStream(filePath, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fileStream);
        // Write(byte[]) writes the raw bytes with no length prefix, so the file holds exactly the
        // given bytes.
        writer.Write(bytes);
        fileStream.Close();
    }

    /// <summary>
    /// Joins with "?". A null list throws, and an empty list gives null.
    /// </summary>
    public static string ConvertListToString(List<string> strList)
    {
        string separator = "?";
        string result = null;
        foreach (string item in strList)
        {
            if (result != null)
            {
                result += separator;
            }
            result += item;
        }
        return result;
    }

    /// <summary>
    /// Splits on the single character '?'. A null string throws, and "" gives a one-element list
    /// containing "".
    /// </summary>
    public static List<string> ConvertStringToList(string str)
    {
        string separator = "?";
        List<string> result = new List<string>();
        foreach (string item in str.Split(separator[0]))
        {
            result.Add(item);
        }
        return result;
    }

    /// <summary>
    /// Same overwrite rule as SerializeToXMLFile, but the text is written without encryption and no
    /// directory is created.
    /// </summary>
    public static bool WriteStringToFile(string writePath, string text, bool overWrite = true)
    {
        if (File.Exists(writePath) && !overWrite)
        {
            return false;
        }
        using (FileStream fileStream = File.Create(writePath))
        {
            StreamWriter streamWriter = new StreamWriter(fileStream);
            streamWriter.Write(text);
            streamWriter.Close();
        }
        return true;
    }

    /// <summary>
    /// GetComponentsInChildren includes go's own Transform, so go itself can match. The first match
    /// in hierarchy order wins, and null means no match.
    /// </summary>
    public static Transform GetTransformByName(GameObject go, string transformName)
    {
        Transform[] transforms = go.GetComponentsInChildren<Transform>();
        foreach (Transform child in transforms)
        {
            if (child.name.Equals(transformName))
            {
                return child;
            }
        }
        return null;
    }

// --------------------------------------------- Region Select Code ---------------------------------------------

    private static int originalXLeft; // точка в регионе (крайняя левая)

    private static int originalXRigth;

    private static bool[,] resultBoolRegion;

    private static PointsRegion __newPointsRegion;

    private static int __yy, __xx, i31;

    private static bool __prevPixelSeed;

    private static int i32, i33;

    /// <cref="http://en.wikipedia.org/wiki/Flood_fill"/>
    private static void  scanLeftPixelsForBound( Color32[] colors, ref Color32 seedColor, bool[] persistentLayer, ref PointsRegion pointsRegion, ref int width)
    {
		
		// Widens the span leftward from its current left end, one pixel at a time, until a pixel
		// fails isPixelSeed or column 0 is passed.
		for(int x = pointsRegion.xLeft;x >= 0; x--)
		{
			
			if( isPixelSeed( ref x, ref pointsRegion.y, ref seedColor, ref colors, ref persistentLayer, ref width))
			{
				pointsRegion.xLeft = x;
			}else
				break;
			
		}
		
	}
	
	private static void  scanRightPixelsForBound( int workspaceWidth, Color32[] colors, ref Color32 seedColor, bool[] persistentLayer, ref PointsRegion pointsRegion, ref int width)
	{
		
		// Mirror of the left scan. It stops at the first failing pixel or at workspaceWidth - 1.
		for(int x = pointsRegion.xRight;x < workspaceWidth; x++)
		{
			if( isPixelSeed( ref x, ref pointsRegion.y, ref seedColor, ref colors, ref persistentLayer, ref width))
			{
				pointsRegion.xRight = x;
			}else
				break;
			
		}
		
	}

    private static bool isPointsRegionVisited(PointsRegion pointsRegion, bool[,] resultBoolRegion)
    {
        // Only the span's left end is checked, so a span counts as visited once that single pixel
        // is marked in resultBoolRegion.
        return resultBoolRegion[pointsRegion.xLeft, pointsRegion.y];
    }

    /// <summary>
    /// Scans row baseY + direction under [xLeft, xRight] and enqueues each maximal run of fillable,
    /// not yet filled pixels as a new span with the same direction. For example, with xLeft=2 and
    /// xRight=7, if only columns 2, 3, 6 and 7 qualify, the spans [2,3] and [6,7] are queued.
    /// </summary>
    private static void scanUpBelowPixelsRegionForward(ref int xLeft, ref int xRight, ref int baseY, ref int maxY, ref PointsRegion pointsRegion, ref Color32[] colors, ref bool[] persistentBorder, ref Color32 seedColor, ref Queue queue, bool[,] resultRegion, ref int width)
    {
		PointsRegion newPointsRegion = new PointsRegion();
		int newY = baseY + pointsRegion.direction;
		if(newY < 0 || newY >= maxY)
			return;
		bool prevIsSeed = false;

		for(int x = xLeft;x <= xRight; x++)
		{
			int i = newY* width + x;
			// A pixel qualifies if it is not a border pixel and either has alpha below 255 or
			// matches the seed colour exactly in all four channels. colors is indexed row-major as
			// y*width+x, while resultRegion is indexed [x,y].
			if( !resultRegion[x,newY] && !persistentBorder[i] 
			   && (colors[i].a < 255 || (seedColor.r == colors[i].r && seedColor.g == colors[i].g && seedColor.b == colors[i].b && seedColor.a == colors[i].a))) {
				if(prevIsSeed == false)
				{
					newPointsRegion.direction = pointsRegion.direction;
					newPointsRegion.y = newY;
					newPointsRegion.xLeft = x;
					prevIsSeed = true; 
				}
			}else{
				if(prevIsSeed == true)
				{
					newPointsRegion.xRight = x - 1;
					prevIsSeed = false;
					// PointsRegion is a struct and Queue stores object, so Enqueue boxes a copy,
					// and reusing newPointsRegion for the next run does not alter queued spans.
					queue.Enqueue(newPointsRegion);
				}
			}
			
		}
		// Closes a run that reaches the right end of the scanned range.
		if(prevIsSeed == true)
		{
			newPointsRegion.xRight = xRight;
			queue.Enqueue(newPointsRegion);
		}
	
		
	}
	
	/// <summary>
	/// Same as the forward scan but on row baseY - direction. It flips the direction so the new
	/// span keeps moving away from the row it came from.
	/// </summary>
	private static void scanUpBelowPixelsRegionBackward(ref int xLeft, ref int xRight, ref int baseY, ref int maxY, ref PointsRegion pointsRegion, ref Color32[] colors, ref bool[] persistentBorder, ref Color32 seedColor, ref Queue queue, bool[,] resultRegion, ref int width)
	{
		PointsRegion newPointsRegion = new PointsRegion();
		int newY = baseY - pointsRegion.direction;
		if(newY < 0 || newY >= maxY)
			return;
		bool prevIsSeed = false;
		for(int x = xLeft;x <= xRight; x++)
		{
			int i = newY* width + x;
			if( !resultRegion[x,newY] && !persistentBorder[i] 
			   && (colors[i].a < 255 || (seedColor.r == colors[i].r && seedColor.g == colors[i].g && seedColor.b == colors[i].b && seedColor.a == colors[i].a))) {
				if(prevIsSeed == false)
				{
					newPointsRegion.direction = -pointsRegion.direction;
					newPointsRegion.y = newY;
					newPointsRegion.xLeft = x;
					prevIsSeed = true; 
				}
			}else{
				if(prevIsSeed == true)
				{
					newPointsRegion.xRight = x - 1;
					prevIsSeed = false;
					queue.Enqueue(newPointsRegion);
				}
			}
			
		}
		if(prevIsSeed == true)
		{
			newPointsRegion.xRight = xRight;
			queue.Enqueue(newPointsRegion);
		}
		
	}
	
	/// <summary>
	/// Applies the same fill test as the inline checks in the row scans, except that it does not
	/// consult the filled-region array.
	/// </summary>
	private static bool isPixelSeed( ref int x, ref int y, ref Color32 seedColor, ref Color32[] colors, ref bool[] persistentBorder, ref int width)
	{
		int i = y * width + x;
		if(persistentBorder[i])
			return false;
		if(colors[i].a < 255)
			return true;
		if(seedColor.r != colors[i].r || seedColor.g != colors[i].g || seedColor.b != colors[i].b || seedColor.a != colors[i].a)
			return false;
		return true;
	}
	
	/// <summary>
	/// A horizontal span covering xLeft..xRight inclusive on row y.
	/// </summary>
	private struct PointsRegion
	{
		/// <summary>
		/// Patch direction
		/// up direction = 1 and down direction = -1 => x[xLeft -> xRight], y+direction
		/// </summary>
		public int direction;
		public int xLeft;
		public int xRight;
		public int y;
		
		public override string ToString ()
		{
			return "(direction="+direction+",x["+xLeft+"->"+xRight+"] y="+y+")";
		}
	}
   
    private static byte byteAbs(byte a)
    {
        return (byte)(a < 0 ?-a:a);
    }
    /// <summary>
    /// Compares the four channels, indexed 0-3 as r, g, b, a, each requiring a difference strictly
    /// below sensetivity. With 0.1, a difference of 0.05 matches but exactly 0.1 does not, and a
    /// sensitivity of 0 never matches.
    /// </summary>
    public static bool _colorEquals(Color a, Color b, float sensetivity)
    {
        if (Mathf.Abs(a[0] - b[0]) < sensetivity && Mathf.Abs(a[1] - b[1]) < sensetivity && Mathf.Abs(a[2] - b[2]) < sensetivity && Mathf.Abs(a[3] - b[3]) < sensetivity)
            return true;
        return false;
    }
    
}
