/*
 * Builds one tema and its AulaInfo list from a deserialized JSON object. The "aulas" array is
 * required and kept in order, since PanelConteudo indexes it by GameManager.idAula. Equality and
 * hashing use only the id.
 */
using System;
using System.Collections.Generic;

public class TemaInfo : IEquatable<TemaInfo>
{
	public int id;
	public string imagePath;
	public string keyName;
	public List<AulaInfo> listAulaInfo = new List<AulaInfo>();
	public TemaInfo()
	{

	}
	public TemaInfo(Dictionary<string, object> dic)
	{
		id = int.Parse(dic["id"].ToString());
		imagePath = dic["imagePath"].ToString();
		keyName = dic["keyName"].ToString();

		var obj = (List<object>)dic["aulas"];
		listAulaInfo = new List<AulaInfo>();
		foreach(var o in obj)
		{
			AulaInfo aulaInfo = new AulaInfo(o as Dictionary<string, object>);
			listAulaInfo.Add(aulaInfo);
		}
	}

	public bool Equals(TemaInfo other)
	{
		if(this.id.Equals(other.id))
		{
			return true;
		}
		return false;
	}

	public override bool Equals(System.Object obj)
	{
		if (!(obj is TemaInfo))
		{
			return false;
		}

		return Equals((TemaInfo)obj);
	}

	public override int GetHashCode()
	{
		return id.GetHashCode();
	}
}
