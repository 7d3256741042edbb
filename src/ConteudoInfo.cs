/*
 * Holds one content entry, with its id, panel name, two text keys and its exercises, read from a
 * string-keyed dictionary; equality and hashing use only the id, so two entries with the same id
 * count as one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ConteudoInfo : IEquatable<ConteudoInfo>
{
	public	int		id;
	public	string	panelName;
	public	string	keyText1;
	public	string	keyText2;
	
	public	List<ExerciseInfo>	listExerciseInfo  = new List<ExerciseInfo>();

	public ConteudoInfo()
	{
	}
	/// <summary>
	/// id and panelName are required: a missing key or a non-numeric id throws out of the
	/// constructor. The other three are optional and any failure is only logged, leaving that text
	/// null or the exercise list holding the entries added before the failing element.
	/// </summary>
	public ConteudoInfo(Dictionary<string, object> dic)
	{
		this.id = int.Parse(dic["id"].ToString());
		this.panelName = dic["panelName"].ToString();
		
		try 
		{
			this.keyText1 = dic["keyText1"].ToString();
		}catch (System.Exception e)
		{
			Debug.Log(e);
		}
		try 
		{
			this.keyText2 = dic["keyText2"].ToString();
		}catch (System.Exception e)
		{
			Debug.Log(e);
		}
		try 
		{
			List<object> listExercice = (List<object>)dic["exercice"];
			listExerciseInfo = new List<ExerciseInfo>();
			foreach(object obj in listExercice)
			{
				ExerciseInfo exerciseInfoTmp = new ExerciseInfo((Dictionary<string, object>)obj);
				listExerciseInfo.Add(exerciseInfoTmp);
			}
		}catch (System.Exception e)
		{
			Debug.Log(e );
		}
	}
	#region IEquatable implementation

	public bool Equals(ConteudoInfo other)
	{
		if (id.Equals(other.id))
			return true;
		return false;
	}

	#endregion

	public override bool Equals(object obj)
	{
		if (!(obj is ConteudoInfo))
			return false;
		ConteudoInfo conteudoInfo = (ConteudoInfo)obj;
		return Equals(conteudoInfo);
	}

	public override int GetHashCode()
	{
		return id.GetHashCode();
	}
}
