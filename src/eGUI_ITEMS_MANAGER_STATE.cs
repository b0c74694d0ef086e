/// <summary>
/// Life of a screen: Entering until its entry animation ends, Settled while it takes taps, Exiting
/// during its exit animation, Exited once that has ended.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE
{
	Entering,
	Settled,
	Exiting,
	Exited
}
