/// <summary>
/// A block that a control group starts and stops.
/// </summary>
public interface UseableBlocks {
	void Initiate(ControlGroups ID);
	void Halt(ControlGroups ID);
	void HandleInit();
}
