/*
 * Holds one entry from the material list, parsed from a deserialized JSON object. Its two hex
 * colour strings become opaque Color32 values, and jsonPath gives the Resources path of its
 * content. Equality and hashing use only the id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialInfo : IEquatable<MaterialInfo>
{
	public int id;
    public string imagePath;
    public string keyName;
	public Color32 color;
	public Color32 fontcolor;
	public string jsonPath;

    public MaterialInfo()
    {

    }

    public MaterialInfo(Dictionary<string, object> dic)
	{
		id = int.Parse(dic["id"].ToString());
        imagePath = dic["imagePath"].ToString();
        keyName = dic["keyName"].ToString();
		color = Parse(dic["color"].ToString());
		fontcolor = Parse(dic["fontcolor"].ToString());
		jsonPath = dic["jsonPath"].ToString();
	}

	/// <summary>
	/// Accepts six hex digits with an optional "#" or "0x" prefix. Any other length throws, and
	/// non-hex characters make byte.Parse throw. Alpha is always 255. Example: "#FF8000" gives 255,
	/// 128, 0.
	/// </summary>
	public static Color32 Parse(string hexstring)
	{
		if(hexstring.StartsWith("#"))
			hexstring = hexstring.Substring(1);
		if(hexstring.StartsWith("0x"))
			hexstring = hexstring.Substring(2);

		if(hexstring.Length != 6)
			throw new Exception(String.Format("{0} is not a valid color string.",hexstring));
		
		var r = byte.Parse(hexstring.Substring(0,2),System.Globalization.NumberStyles.HexNumber);
		var g = byte.Parse(hexstring.Substring(2,2),System.Globalization.NumberStyles.HexNumber);
		var b = byte.Parse(hexstring.Substring(4,2),System.Globalization.NumberStyles.HexNumber);
		
		return new Color32(r,g,b,0xff);
	}

	public bool Equals(MaterialInfo other)
	{
		if(this.id.Equals(other.id))
		{
			return true;
		}
		return false;
	}

	public override bool Equals(System.Object obj)
	{
		if (!(obj is MaterialInfo))
		{
			return false;
		}

		return Equals((MaterialInfo)obj);
	}

	public override int GetHashCode()
	{
		return id.GetHashCode();
	}
}
