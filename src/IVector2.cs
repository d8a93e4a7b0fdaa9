/*
 * Holds a mutable pair of integer coordinates as a serializable class, so instances are passed by
 * reference and can be edited in the Unity inspector. It offers a fresh zero value, copying,
 * field-by-field comparison and string formatting.
 */
using System;
using UnityEngine;

//--------------------------------- 
//	 a simple int version of Vector2
//--------------------------------- 

[System.Serializable]

public class IVector2
{
	public int x;
	public int y;
	
	// ------------------------------------------------------------------------
	// Constructor with x,y parameters
	//
	// Input:	The x,y params
	// Return:	Nothing	
	// ------------------------------------------------------------------------
	public IVector2( int x , int y)
	{
		this.x = x;
		this.y = y;
	}
	
	// ------------------------------------------------------------------------
	// Constructor
	//
	// Input:	0,0
	// Return:	Nothing
	// ------------------------------------------------------------------------	
	public IVector2()
	{
		this.x = 0;
		this.y = 0;
	}
	
	// ------------------------------------------------------------------------
	// IVector2.zero, to avoid a garbage method use this member
	//
	// Input:	Nothing
	// Return:	A zero IVector2
	// ------------------------------------------------------------------------
	public static IVector2 zero
	{
		 // A new instance is built on every read, so a caller may change the returned value
		 // without affecting any other caller's zero.
		 get { return new IVector2( 0 , 0 ); }
	}
 
	// ------------------------------------------------------------------------
	// Clone
	//
	// Input:	Nothing
	// Return:	Return a deep clone of the current IVector2
	// ------------------------------------------------------------------------
	public IVector2 Clone()
	{
		// The copy shares nothing with the source, since both fields are plain ints.
		return new IVector2(x,y);
	}	

	// ------------------------------------------------------------------------
	// Equality check, Type IVector2
	//
	// Input:	IVector2 to compare
	// Return:	True if both the same
	// ------------------------------------------------------------------------
	public bool Equals(IVector2 iv )
	{
		// Compares the two fields; iv must not be null because its fields are read directly. This
		// overloads object.Equals rather than overriding it, so == and collections still compare
		// references.
		return x == iv.x && y == iv.y;
	}

	// ------------------------------------------------------------------------
	// (string) +(IVector2) operator
	// quickly concat a string plus an IVector2
	//
	// Input:	string to concat, IVector2
	// Return:	The combined string
	// ------------------------------------------------------------------------
	public static string operator +(string s, IVector2 v)
	{
		// Appends the coordinates in parentheses, e.g. "at " + new IVector2(3, -4) gives "at
		// (3,-4)".
		return s + "(" + v.x + "," + v.y + ")";
	}	
}
