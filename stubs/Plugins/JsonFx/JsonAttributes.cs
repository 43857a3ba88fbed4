// Stand-in of the JsonFx.Json library's attributes that the game's data classes carry.
using System;

namespace JsonFx.Json
{
	// The name a class has in JSON text (nothing here reads it).
	[AttributeUsage(AttributeTargets.Class)]
	public class JsonNameAttribute : Attribute
	{
		public JsonNameAttribute(string jsonName)
		{
		}
	}

	// Marks a class whose members are written only when they are marked for JSON (nothing here writes JSON).
	[AttributeUsage(AttributeTargets.Class)]
	public class JsonOptInAttribute : Attribute
	{
	}
}
