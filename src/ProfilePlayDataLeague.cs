/*
 * Groups a released flag with two ProfilePlayDataLeagueInfo records, latest and current, for
 * JsonFx mapping. Both records are created in the constructor, so neither getter returns null
 * unless a setter stores null.
 */
using System;
using JsonFx.Json;
using UnityEngine;

[JsonOptIn]
[JsonName("ProfilePlayDataLeague")]
[Serializable]
public class ProfilePlayDataLeague
{
	private bool					is_released;
	private ProfilePlayDataLeagueInfo latest;
	private ProfilePlayDataLeagueInfo current;

	public ProfilePlayDataLeague()
	{
		is_released							= false;
		latest								= new ProfilePlayDataLeagueInfo();
		current								= new ProfilePlayDataLeagueInfo();
	}

	public void DumpLog()
	{}

	public bool IsReleased
	{
		set { is_released					= value; }
		get { return is_released; }
	}

	public ProfilePlayDataLeagueInfo Latest
	{
		set { latest						= value; }
		get { return latest; }
	} 

	public ProfilePlayDataLeagueInfo Current
	{
		set { current						= value; }
		get { return current; }
	} 
}
