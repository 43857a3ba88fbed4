/// <summary>
/// One enemy attack of APISocketParameterMultiStartEnemy, sent as a parameter object; its keys
/// are those APISocketMultiEnemyAttackInfo reads back.
/// </summary>
public class APISocketParameterMultiStartEnemyAttack : APISocketParameterBase
{
	public APISocketMultiEnemyAttackInfo info;

	public APISocketParameterMultiStartEnemyAttack(APISocketMultiEnemyAttackInfo info)
	{
		this.info = info;
	}

	public override void SetRequest(APISocketMessage message)
	{
		info.SetRequest(message);
	}
}
