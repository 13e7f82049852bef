/*
 * Callback interface that reports an integer spin count through one method.
 */
namespace UnityPluginForWindowsPhone
{
    public interface bonusnumspinListener
    {

        void donebonusnumspin(int numspin);

    }

}
