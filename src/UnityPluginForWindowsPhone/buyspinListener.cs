/*
 * Callback interface pairing a success callback, with a count and a message, with an error-message
 * callback.
 */
namespace UnityPluginForWindowsPhone
{
    public interface buyspinListener
    {


        void donebuyspin(int spin, string mess);

        void exceptionbuyspin(string mess);
    }

}
