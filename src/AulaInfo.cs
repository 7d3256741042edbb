/*
 * Builds one record and its nested ConteudoInfo list from a deserialized JSON object. The
 * "conteudo" array must be present, and each element becomes a ConteudoInfo in array order, which
 * PanelConteudo relies on when it takes element 0. Equality and hashing use only the id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AulaInfo : IEquatable<AulaInfo>
{
	public int id;
	public string imagePath;
	public string keyName;
	public List<ConteudoInfo> listConteudoInfo = new List<ConteudoInfo>();
	public AulaInfo()
	{

	}
	public AulaInfo(Dictionary<string, object> dic)
	{
		id = int.Parse(dic["id"].ToString());
		imagePath = dic["imagePath"].ToString();
		keyName = dic["keyName"].ToString();

		var obj = (List<object>)dic["conteudo"];
		listConteudoInfo = new List<ConteudoInfo>();
		foreach(var o in obj)
		{
			ConteudoInfo conteudoInfo = new ConteudoInfo(o as Dictionary<string, object>);
			listConteudoInfo.Add(conteudoInfo);
		}
	}

	public bool Equals(AulaInfo other)
	{
		if(this.id.Equals(other.id))
		{
			return true;
		}
		return false;
	}

	public override bool Equals(System.Object obj)
	{
		if (!(obj is AulaInfo))
		{
			return false;
		}

		return Equals((AulaInfo)obj);
	}

	public override int GetHashCode()
	{
		return id.GetHashCode();
	}
}
