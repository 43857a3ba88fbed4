/*
 * Enums for animation data: part kinds, blend operations, interpolation, inheritance, key casts,
 * play direction, sound key flags, source objects and format versions. Nine of them end with Num,
 * which equals the count of the entries before it.
 */
using System;

public enum SsPartType
{
	Normal = 0,
	Root,
	Null,
	Bound,
	Sound,
	Num
}
public enum SsAlphaBlendOperation
{
	Non = 0,
	Mix,
	Mul,
	Add,
	Sub,
	Num
}
public enum SsColorBlendOperation
{
	Non = 0,
	Mix,
	Mul,
	Add,
	Sub,
	Num
}
public enum SsMaterialColorBlendOperation
{
	Non = 0,
	Mul,
	Num
}
public enum SsInterpolationType
{
	None = 0,
	Linear,
	Hermite,
	Bezier,
	Num
}
[Flags]
public enum SsShaderType
{
	NonColor = 0,
	MixColor = 1,
	MulColor = 2,
	AddColor = 3,
	SubColor = 4,
	/// <summary>
	/// The color operation takes bits 0 to 3, the alpha operation bits 4 to 7 and material color
	/// bit 8; Mask 511 covers all nine bits.
	/// </summary>
	ColorMask = 15,
	/// <summary>
	/// AlphaShift has the same value, 4, as SubColor. Each alpha value is a color operation shifted
	/// left by it: AddAlpha 48 is AddColor 3 &lt;&lt; 4.
	/// </summary>
	AlphaShift = 4,
	NonAlpha = 0,
	MixAlpha = 16,
	MulAlpha = 32,
	AddAlpha = 48,
	SubAlpha = 64,
	AlphaMask = 240,
	MatColShift = 8,
	NonMatColor = 0,
	MulMatColor = 256,
	Mask = 511,
	Num = 50
}
public enum SsInheritanceType
{
	Parent = 0,
	Self,
	Num
}
public enum SsColorBlendTarget
{
	None = 0,
	Overall,
	Vertex,
	Num
}
public enum SsKeyCastType
{
	Int = 0,
	Float,
	Bool,
	Hex,
	Degree,
	Other,
	Num
}
public enum SsAnimePlayDirection
{
	Forward = 0,
	Reverse,
	RoundTrip,
	ReverseRoundTrip
}
[Flags]
public enum SsSoundKeyFlags
{
	Note = 1,
	Volume = 2,
	UserData = 4
}
public enum SsSourceObjectType
{
	Anim = 0,
	Root,
	Null,
	Num
}
public enum SsAnimeFormatVersion
{
	V100 = 65648,
	V199 = 104704,
	V200 = 131072,
	V300 = 196608,
	V315 = 201984,
	V320 = 204800,
	V332 = 209408,
	V400 = 262144
}
public enum SsSceneFormatVersion
{
	V300 = 196608,
	V315 = 201984,
	V320 = 204800,
	V332 = 209408
}
