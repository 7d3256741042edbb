/*
 * Holds one record parsed from a deserialized JSON object: an id, an image path and two text keys.
 * Each value arrives as a boxed object, so it is turned to text before use. Equality and hashing
 * use only the id, so records with the same id match whatever their other fields.
 */
using System;
using System.Collections.Generic;

public class ApresentacaoInfo : IEquatable<ApresentacaoInfo>
{
	public int id;
	public string imagePath;
	public string keyText1;
	public string keyText2;
	public ApresentacaoInfo()
	{

	}
	public ApresentacaoInfo(Dictionary<string, object> dic)
	{
		id = int.Parse(dic["id"].ToString());
        imagePath = dic["imagePath"].ToString();
        keyText1 = dic["keyText1"].ToString();
        keyText2 = dic["keyText2"].ToString();
    }

    public bool Equals(ApresentacaoInfo other)
	{
		if(this.id.Equals(other.id))
		{
			return true;
		}
		return false;
	}

	public override bool Equals(System.Object obj)
	{
		if (!(obj is ApresentacaoInfo))
		{
			return false;
		}

		return Equals((ApresentacaoInfo)obj);
	}

	public override int GetHashCode()
	{
		return id.GetHashCode();
	}
}
