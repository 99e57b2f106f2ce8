/// <summary>
/// Returns a new job unit that carries only ID; data is ignored.
/// </summary>
public class InitPlayerHasJobUnit : InitUnitInterface
{
	public DataParent InitUnit(int ID, DataParent data = null) {
		return new PlayerHasJobUnit{
			ID = ID
		};
	}
}
