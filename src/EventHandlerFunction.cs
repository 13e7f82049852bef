/// <summary>
/// Delegate type for parameterless event handlers that return nothing.
/// </summary>
public delegate void EventHandlerFunction();
