/// <summary>
/// Reports each of its kills as "Heli" through EnemyMovement's once-only KillEnemy.
/// </summary>
public class EnemyHeliMovement : EnemyMovement {

	protected override string EnemyType { get { return "Heli"; } }
}
