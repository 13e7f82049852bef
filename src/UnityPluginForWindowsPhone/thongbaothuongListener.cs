/*
 * Callback interface whose single method receives a message and an icon string.
 */
namespace UnityPluginForWindowsPhone
{
    public interface thongbaothuongListener
    {


        void donethongbaothuong(string mess, string icon);
    }

}
