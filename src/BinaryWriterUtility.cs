/*
 * Writes the same types to a BinaryWriter in the byte layout BinaryReaderUtility expects to read
 * back.
 */
using System;
using System.IO;
using UnityEngine;

public static class BinaryWriterUtility
{
	public static void Write( this BinaryWriter writer, Vector2 vector )
	{
		writer.Write(vector.x);
		writer.Write(vector.y);
	}

	public static void Write( this BinaryWriter writer, Vector3 vector )
	{
		writer.Write(vector.x);
		writer.Write(vector.y);
		writer.Write(vector.z);
	}

	public static void Write( this BinaryWriter writer, Quaternion quat )
	{
		writer.Write(quat.x);
		writer.Write(quat.y);
		writer.Write(quat.z);
		writer.Write(quat.w);
	}

	/// <summary>
	/// Writes a 32 bit int that supports infinite values.
	/// </summary>
	public static void Write( this BinaryWriter writer, PeriodicInt value )
	{
		// Infinities take one byte and finite values take five: a zero flag plus the Int32.
		byte flags = value.IsPositiveInfinity ? (byte)2 : (value.IsNegativeInfinity ? (byte)1 : (byte)0);

		writer.Write(flags);

		if ( flags == 0 )
		{
			writer.Write((int)value);
		}
	}

	/// <summary>
	/// Writes a Color as an Int32.
	/// </summary>
	public static void Write( this BinaryWriter writer, Color color )
	{
		// Converting to Color32 quantizes each channel to a byte, so a Color loses precision on a
		// round trip.
		Write(writer, (Color32)color);
	}

	/// <summary>
	/// Writes a Color as an Int32.
	/// </summary>
	public static void Write( this BinaryWriter writer, Color32 color )
	{
		// The bytes are widened to int before shifting, so alpha of 128 or more sets the sign bit;
		// the reader masks it off again.
		writer.Write(color.r | color.g << 8 | color.b << 16 | color.a << 24);
	}

	public static void Write( this BinaryWriter writer, Guid guid )
	{
		// The 16 bytes go out without a length prefix, because the reader always reads exactly 16.
		writer.Write(guid.ToByteArray());
	}

	public static void Write( this BinaryWriter writer, DateTime value )
	{
		writer.Write(value.Ticks);
	}

	public static void Write( this BinaryWriter writer, TimeSpan value )
	{
		writer.Write(value.Ticks);
	}
}
