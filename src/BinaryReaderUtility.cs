/*
 * Reads Unity vectors, quaternions and colors, plus PeriodicInt, Guid, DateTime and TimeSpan, from
 * a BinaryReader in the same field order and widths that BinaryWriterUtility writes them. Each
 * read must mirror its write exactly, or every value after it in the stream comes out misaligned.
 */
using System;
using System.IO;
using UnityEngine;

public static class BinaryReaderUtility
{
	public static Vector2 ReadVector2( this BinaryReader reader )
	{
		return new Vector2(reader.ReadSingle(),
			reader.ReadSingle());
	}

	public static Vector3 ReadVector3( this BinaryReader reader )
	{
		return new Vector3(reader.ReadSingle(),
			reader.ReadSingle(),
			reader.ReadSingle());
	}

	public static Quaternion ReadQuaternion( this BinaryReader reader )
	{
		return new Quaternion(reader.ReadSingle(),
			reader.ReadSingle(),
			reader.ReadSingle(),
			reader.ReadSingle());
	}

	/// <summary>
	/// Reads a 32 bit int that supports infinite values.
	/// </summary>
	public static PeriodicInt ReadPeriodicInt( this BinaryReader reader )
	{
		// A flag byte picks the case: 0 means a finite Int32 follows, while 1 and 2 stand for
		// negative and positive infinity and carry no payload.
		byte flags = reader.ReadByte();
		if ( flags == 0 )
		{
			return (PeriodicInt)reader.ReadInt32();
		}
		else if ( flags == 1 )
		{
			return PeriodicInt.NegativeInfinity;
		}
		else if ( flags == 2 )
		{
			return PeriodicInt.PositiveInfinity;
		}
		else
		{
			// Any other flag byte throws after consuming only that one byte.
			throw new Exception( "ReadPeriodicInt corrupted" );
		}
	}

	/// <summary>
	/// Reads a Color stored as an Int32.
	/// </summary>
	public static Color ReadColor( this BinaryReader reader )
	{
		// Unity's Color32-to-Color conversion turns each byte channel into a float, byte/255.
		return reader.ReadColor32();
	}

	/// <summary>
	/// Reads a Color stored as an Int32.
	/// </summary>
	public static Color32 ReadColor32( this BinaryReader reader )
	{
		// Red is the low byte and alpha the high byte: 0x80FF0000 gives r=0, g=0, b=255, a=128.
		int value = reader.ReadInt32();

		return new Color32(
			(byte)(value >> 0 & 0xff),
			(byte)(value >> 8 & 0xff),
			(byte)(value >> 16 & 0xff),
			(byte)(value >> 24 & 0xff));
	}

	public static Guid ReadGuid( this BinaryReader reader )
	{
		return new Guid(reader.ReadBytes(16));
	}

	public static DateTime ReadDateTime( this BinaryReader reader )
	{
		// Only ticks are stored, so the DateTime comes back with Kind Unspecified.
		return new DateTime(reader.ReadInt64());
	}

	public static TimeSpan ReadTimeSpan( this BinaryReader reader )
	{
		return new TimeSpan(reader.ReadInt64());
	}
}
