/// <summary>
/// Gems given to the player: by a level (isLevel) or by a reward, and how many.
/// </summary>
public class KurosPurchaseEvent : GameEventArg {
	public bool isLevel;
	public int count;
}
