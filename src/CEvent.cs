/// <summary>
/// The payload of a DataEventHandlerFunction event.
/// </summary>
public class CEvent
{
}
