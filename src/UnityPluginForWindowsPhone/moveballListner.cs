/*
 * Callback interface whose single method receives a Point2D position.
 */
namespace UnityPluginForWindowsPhone
{
    public interface moveballListner
    {
        void doneMoveBall(Point2D point);
    }

}
