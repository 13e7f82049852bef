/*
 * Callback interface with one parameterless closeGame method.
 */
namespace UnityPluginForWindowsPhone
{
    public interface closegameListner
    {
        void closeGame();
    }

}
