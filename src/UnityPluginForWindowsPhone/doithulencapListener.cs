/*
 * Callback interface with one parameterless doneaftershot method.
 */
namespace UnityPluginForWindowsPhone
{
    public interface doithulencapListener
    {
        void doneaftershot();
    }

}
