/*
 * Callback interface with a parameterless success method and an error method that carries a
 * message.
 */
namespace UnityPluginForWindowsPhone
{
    public interface playnowListener
    {

        void doneplaynow();
        void exceptionplaynoew(string mess);

    }

}
