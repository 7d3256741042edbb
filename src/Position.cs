/*
 * Turns a JSON object's x and y into a Vector3 with z set to 0. Equality and hashing use that
 * vector, so points compare by exact component equality.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Position : IEquatable<Position>
{
	private int id;
	public Vector3 v3;

	public Position()
	{

	}

	public Position(Dictionary<string, object> dic)
	{
        float x = float.Parse(dic["x"].ToString());
        float y = float.Parse(dic["y"].ToString());
        v3 = new Vector3(x, y, 0);
    }

    public bool Equals(Position other)
    {
        if(this.v3.Equals(other.v3))
		{
			return true;
		}
		return false;
    }

	public override bool Equals(System.Object obj)
	{
		if (!(obj is Position))
		{
			return false;
		}

		return Equals((Position)obj);
	}

	public override int GetHashCode()
	{
		return v3.GetHashCode();
	}
}
