/// <summary>
/// What an event carries to its listeners; events with details pass a subclass.
/// </summary>
public class GameEventArg {
}
