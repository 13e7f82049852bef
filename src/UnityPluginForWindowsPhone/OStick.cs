/*
 * Describes one shop stick with its name, image, money and jewel prices, sale prices and four int
 * stats, all set by the constructor.
 */
namespace UnityPluginForWindowsPhone
{
    public class OStick
    {
        public int id;
        public string name;
        public string image;
        public long money;
        public long jewel;
        public long moneysale;
        public long jewelsale;
        public int sucmanh;
        public int duongdan;
        public int doxoay;
        public int level;
        /// <summary>
        /// The short parameters sm, dd, dx and lv fill sucmanh, duongdan, doxoay and level. In the
        /// argument order, money and jewel come before image.
        /// </summary>
        public OStick(int id, string name, long money, long jewel, string image, int sm, int dd, int dx, int lv)
        {
            this.id = id;
            this.name = name;
            this.money = money;
            this.jewel = jewel;
            this.image = image;
            this.sucmanh = sm;
            this.duongdan = dd;
            this.doxoay = dx;
            this.level = lv;
            // Both sale prices always start at 0.
            this.moneysale = 0;
            this.jewelsale = 0;
        }
    }
}
