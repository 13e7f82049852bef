/// <summary>
/// Contract for an event dispatcher: listeners are added or removed by string name or integer ID,
/// either as parameterless handlers or as handlers taking a CEvent, and events are fired through
/// two parallel method families, dispatchEvent and dispatch, each accepting a name or ID with an
/// optional data object; clearEvents is the only member without parameters.
/// </summary>
public interface IDispatcher
{
    void addEventListener(string eventName, EventHandlerFunction handler);
    void addEventListener(int eventID, EventHandlerFunction handler);
    void addEventListener(string eventName, DataEventHandlerFunction handler);
    void addEventListener(int eventID, DataEventHandlerFunction handler);

    void removeEventListener(string eventName, EventHandlerFunction handler);
    void removeEventListener(int eventID, EventHandlerFunction handler);
    void removeEventListener(string eventName, DataEventHandlerFunction handler);
    void removeEventListener(int eventID, DataEventHandlerFunction handler);

    void dispatchEvent(int eventID);
    void dispatchEvent(int eventID, object data);
    void dispatchEvent(string eventName);
    void dispatchEvent(string eventName, object data);

    void dispatch(int eventID);
    void dispatch(int eventID, object data);
    void dispatch(string eventName);
    void dispatch(string eventName, object data);

    void clearEvents();
}
