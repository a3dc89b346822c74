/// <summary>
/// A block for each block script; Resources/Blocks/&lt;type&gt; is its prefab.
/// </summary>
public enum BlockTypes {
	Laser,
	Turret,
	Cloak,
	Shield
}
