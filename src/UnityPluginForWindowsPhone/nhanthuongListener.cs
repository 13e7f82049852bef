/*
 * Callback interface: success gets an id plus money and jewel amounts, while failure gets a
 * message.
 */
namespace UnityPluginForWindowsPhone
{
    public interface nhanthuongListener
    {

        void donenhanthuong(int id, long money, long jewel);

        void exceptionnhanthuong(string mess);
    }

}
