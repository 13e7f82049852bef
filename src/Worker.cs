using UnityEngine;
/// <summary>
/// Placeholder worker with a stop flag and an empty body; RequestStop only sets the flag, and
/// nothing shown here reads it.
/// </summary>
public class Worker {

    public bool issleep;
    /// <summary>
    /// Volatile is used as hint to the compiler that this data
    /// member will be accessed by multiple threads.
    /// </summary>
    private volatile bool _shouldStop;

    public Worker() {
    }

    public void DoWork() {
    }

    /// <summary>
    /// Request that the worker thread stop itself.
    /// </summary>
    public void RequestStop() {
        // The flag is volatile, so another thread polling it sees this write without a lock.
        _shouldStop = true;
    }
}
