/*
 * Holds one entry read from a deserialized JSON object: an id, an optional text key and an
 * optional image path. ListExercise emits a text row, an image row or both, depending on which of
 * the two is non-empty. Equality uses only the id.
 */
using System;
using System.Collections.Generic;

public class ExerciseInfo : IEquatable<ExerciseInfo>
{
	public int id;
	public string keyText1;
    public string imagePath;
    public ExerciseInfo()
	{

	}

    public ExerciseInfo(Dictionary<string, object> dic)
    {
        id = int.Parse(dic["id"].ToString());
        imagePath = dic["imagePath"].ToString();
        keyText1 = dic["keyText1"].ToString();
    }
        public bool Equals(ExerciseInfo other)
	{
		if(this.id.Equals(other.id))
		{
			return true;
		}
		return false;
	}

	public override bool Equals(System.Object obj)
	{
		if (!(obj is ExerciseInfo))
		{
			return false;
		}

		return Equals((ExerciseInfo)obj);
	}

	public override int GetHashCode()
	{
		return id.GetHashCode();
	}
}
