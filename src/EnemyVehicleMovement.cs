/// <summary>
/// Reports each of its kills as "Vehicles" through EnemyMovement's once-only KillEnemy.
/// </summary>
public class EnemyVehicleMovement : EnemyMovement {

	protected override string EnemyType { get { return "Vehicles"; } }
}
