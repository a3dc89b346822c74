/// <summary>
/// The groups a block answers to; key Alpha1 plus the group's value starts and stops it.
/// </summary>
public enum ControlGroups {
	Laser,
	Turret,
	Cloak,
	Shield
}
