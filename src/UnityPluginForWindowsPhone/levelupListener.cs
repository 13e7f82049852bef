/*
 * Callback interface with parameterless success and error methods.
 */
namespace UnityPluginForWindowsPhone
{
    public interface levelupListener
    {

        void donelevelup();

        void exceptionlevelup();
    }

}
