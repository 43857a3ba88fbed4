/// <summary>
/// Pairs a dungeon id with the monster ids it can drop as evolution material and converts the pair
/// into a DungeonEvolutionMaterial.
/// </summary>
public class response_WORLD_GET_SKILL_EVOLUTION_MATERIAL : responseBase
{
	public int worldDungeonId;
	public int[] dropEvolutionMaterial;

	/// <summary>
	/// Callers may override both key names.
	/// </summary>
	public response_WORLD_GET_SKILL_EVOLUTION_MATERIAL( JSONObject json, string keyDungeonId = "worldDungeonId", string keyMonsterIds = "dropMonster" )
	{
		worldDungeonId = json.GetInt( keyDungeonId );
		dropEvolutionMaterial = json.GetIntArray( keyMonsterIds );
	}

	public DungeonEvolutionMaterial CreateDungeonEvolutionMaterial()
	{
		return new DungeonEvolutionMaterial() {
			DungeonId = worldDungeonId,
			MaterialMonsterIds = dropEvolutionMaterial,
		};
	}
}
