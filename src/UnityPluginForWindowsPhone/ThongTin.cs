/*
 * One item of Player.vThongtin, holding an id, a hot value, a title and content, all fixed at
 * construction.
 */
namespace UnityPluginForWindowsPhone
{
    public class ThongTin
    {
        public int id;
        public int hot;
        public string title;
        public string content;
        public ThongTin(int id, int hot, string title, string content)
        {
            this.id = id;
            this.hot = hot;
            this.title = title;
            this.content = content;
        }
    }
}
