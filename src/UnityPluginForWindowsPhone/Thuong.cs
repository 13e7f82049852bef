/*
 * One item of Player.vThuong, holding an id, money and jewel amounts, a title and an image id, all
 * set by the constructor.
 */
namespace UnityPluginForWindowsPhone
{
    public class Thuong
    {
        public int id;
        public long money;
        public long jewel;
        public string title;
        public string idimage;
        public Thuong(int id, long money, long jewel, string title, string idimage)
        {
            this.id = id;
            this.money = money;
            this.jewel = jewel;
            this.title = title;
            this.idimage = idimage;
        }
    }
}
