/*
 * Describes one entry with a string id, a count, icon and name texts, and money and jewel amounts.
 */
namespace UnityPluginForWindowsPhone
{
    public class ThanhTich
    {
        public string id;
        public int number;
        public long money;
        public long jewel;
        public string icon;
        public string name;
        /// <summary>
        /// The argument order differs from the field order: icon and name come before money and
        /// jewel.
        /// </summary>
        public ThanhTich(string id,int num,string icon,string name,long money,long jewel)
        {
            this.id = id;
            this.number = num;
            this.icon = icon;
            this.name=name;
            this.money = money;
            this.jewel = jewel;
        }
    }
}
