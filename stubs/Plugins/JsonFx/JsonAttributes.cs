// Stand-in of the JsonFx.Json library's attributes that the game's data classes carry.
using System;

namespace JsonFx.Json
{
	// The name a class or member has in JSON text.
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Enum, AllowMultiple = false)]
	public class JsonNameAttribute : Attribute
	{
		public JsonNameAttribute(string jsonName)
		{
			Name = jsonName;
		}

		public string Name { get; private set; }
	}

	// Marks a class whose members are written only when they are marked for JSON.
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
	public class JsonOptInAttribute : Attribute
	{
	}
}
