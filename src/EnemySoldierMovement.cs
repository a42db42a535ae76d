/// <summary>
/// Reports each of its kills as "Soldiers" through EnemyMovement's once-only KillEnemy.
/// </summary>
public class EnemySoldierMovement : EnemyMovement {

	protected override string EnemyType { get { return "Soldiers"; } }
}
