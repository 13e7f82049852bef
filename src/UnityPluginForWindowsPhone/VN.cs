/*
 * Holds the game's English interface texts as public static string fields, read by name wherever a
 * message is shown. They cover connection and login, stick and level checks, match countdowns,
 * rewards and spins, comments, turn and penalty notices, and tournament stages. The fields are not
 * readonly, so any code can reassign one at run time, and every reader then sees the new text.
 * Many texts begin or end with a space, a colon or a newline so that a number, a name or further
 * text can be joined to them.
 */
namespace UnityPluginForWindowsPhone
{
    public class VN
    {
        public static string ketnoithanhcong = "Successfully connected to the server!";
        /// <summary>
        /// Starts with a space so a minute count can go in front: 3 followed by this text reads "3
        /// more minute(s)".
        /// </summary>
        public static string phutnua = " more minute(s)";
        public static string trandaucuabandaketthuc= "Your previous match has ended!";
        public static string chuaketnoimangvuilongketnoidesudung = "No network, Please reconnect to play!";
        /// <summary>
        /// The 10s is fixed text, not a value filled in.
        /// </summary>
        public static string vuilongthuchienlaithaotacsau10s = "Please touch after 10s!";
        public static string ketnoithatbai="Connect failed!";
        public static string bancandangnhapdetieptucchoi = "You need login to continue!";
        public static string duongcohuyenao = "Nice game of pool";
        public static string gamebiadinhcao = "The World's #1 Pool game - now on Store!";
        public static string bandangsudunggaynayroi = "You are using this stick.";
        public static string banchuaducapdodesudunggaynay = "You are not enough level to use this stick!";
        /// <summary>
        /// The trailing space lets a number follow, as in "Level 5".
        /// </summary>
        public static string capdo = "Level ";
        /// <summary>
        /// The trailing space lets further text follow directly.
        /// </summary>
        public static string khach = "Guest ";
        /// <summary>
        /// Spaces on both sides place it between two names, and dathangduoc works the same way.
        /// </summary>
        public static string thang2daucach = " win ";
        public static string trandaudienraratcangthang = "The match was very interesting and dramatic ";
        public static string dathangduoc = " won ";
        public static string toimuonchoilai="I want to play again";
        public static string toikhongchoitiep="Sorry, I can't play.";
        /// <summary>
        /// The leading space lets it follow an amount, as in "500 Exp".
        /// </summary>
        public static string cachkinhnghiem = " Exp";
        public static string hethongchuanbibaotri="The system is maintaining, please come back later!";
        public static string trandautattay="Match All-in, ";
        /// <summary>
        /// There is one field per second of the 5-to-1 countdown, so a different start count would
        /// need new fields.
        /// </summary>
        public static string trandaubatdausau5s = "Match will start after 5s";
        public static string trandaubatdausau4s = "Match will start after 4s";
        public static string trandaubatdausau3s = "Match will start after 3s";
        public static string trandaubatdausau2s = "Match will start after 2s";
        public static string trandaubatdausau1s = "Match will start after 1s";
        public static string chuanbivaotrandau= "Ready new game...";
        public static string thuong1daucach="Reward ";
        public static string nhanthuong="Reward: ";
        public static string nhanthuongthanhcong="Received reward success.";
        public static string vualencapnhan1kimcuong="Level up, reward 1 diamond.";
        public static string luot="Spins: ";
        public static string toivuaquayhopmayman = "I just spinned lucky box.";
        public static string nhanduoc="Received:";
        /// <summary>
        /// These five texts are pieces of one sentence. Each of the middle three starts with
        /// "times;" and ends with "more than ", so they read correctly only in this order, with a
        /// count placed before each later piece.
        /// </summary>
        public static string gap10k20k = "10k-50k:  ";
        public static string lan100k200kgap="times; 100k-200k: more than ";
        public static string lan300kgap = "times; 300k: more than ";
        public static string lan500kgap = "times; 500k: more than ";
        public static string lan=" times";
        public static string guimacachnhau1phut="please wait for 1 minute.";
        /// <summary>
        /// These two texts differ only by the final period, so they are distinct values.
        /// </summary>
        public static string makoderong = "Code can't be empty";
        public static string masokhongderong = "Code can't be empty.";
        /// <summary>
        /// Four warnings with the seconds fixed in the text: 30, 22, 14 and 6, each 8 seconds
        /// apart.
        /// </summary>
        public static string hethongsebaotritrong30s = "The system shall be maintained the 30s";
        public static string hethongsebaotritrong22s = "The system shall be maintained the 22s";
        public static string hethongsebaotritrong14s = "The system shall be maintained the 14s";
        public static string hethongsebaotritrong6s = "The system shall be maintained the 6s";
        public static string xephangcuaban="Your rank:";
        public static string banchuadcxephang="You haven't ranked";
        public static string khongtheketnoilai = "Unable to reconnect, Please check network.";
        public static string bankhongdutienthamgia="You are not enough gold to play!";
        public static string banchuaducapdothamgiacua="You are not enough level to play!";
        public static string chihotrotaikhoanzalravan="Just supports users who login by Zalravan's account!";
        /// <summary>
        /// This field and the six after it are short choice texts. The four that follow are the
        /// replies around sending a comment: a 5-minute wait, an empty-comment notice, thanks and a
        /// failure notice.
        /// </summary>
        public static string toithichcothupro = "I like Billiard Pro";
        public static string toighetcothupro = "I hate Billiard Pro";
        public static string toicantrogiup = "I need help";
        public static string toikhongvaochoidc = "I'm not into playing";
        public static string thongbaoloi = "Report a bug";
        public static string gopynangcap = "Upgrade game";
        public static string lydokhac = "Other reasons";
        public static string gopycachnhau5phut = "Please wait for 5 minutes.";
        public static string noidunggopykodetrong = "Comment can't be empty.";
        public static string camonbangopy="Thank for your comments, we will review and improve game.";
        public static string guigopykhongthanhcong="Send comment unsuccessfully.";
        /// <summary>
        /// Ends with a space so an amount can be appended.
        /// </summary>
        public static string moibanbechoithanhcong="Invite friend successfully, you get ";
		/// <summary>
		/// Ends with a space while the opponent version does not, so only this one expects text
		/// after it.
		/// </summary>
		public static string chaomungbanthamgiachoibanphabong="Welcome to you. You are breaking balls ";
		public static string chaomungbanthamgiachoidoithuphabong="Welcome to you. Opponent is breaking balls";
		public static string banlanguoithuacuoc="You lose!";
		/// <summary>
		/// These two fields hold identical text.
		/// </summary>
		public static string doithuketnoikem="Waiting for opponent's response";
		public static string doithuketnoikemdoigiaylat = "Waiting for opponent's response";
		public static string cachdabocuoc=" leave match";
		public static string bansedanhbongmau="You are Solids";
		public static string bansedanhbongkhoang="You are Stripes";
		/// <summary>
		/// Ends with a newline, so appended text starts on its own line.
		/// </summary>
		public static string banduocgoilo="You call hole\n";
		public static string doithudcgoilo="Opponent calls hole\n";
		public static string ketthucbando6luotkodanh = "The game is ended because of not hitting 6 turns";
		public static string denluotban="It's your turn";
		/// <summary>
		/// The same cue-ball-in-hand wording appears three times here: two fields match exactly,
		/// and one lacks the final period.
		/// </summary>
		public static string banduocdichuyenbongcaidodoithudanhloi="You have cue ball in hand";
		public static string danhbongbiloi="You should hit your ball";
		public static string banbimatluotdanh="You lose turn";
		public static string banduocdichuyenbongcai="You have cue ball in hand.";
		/// <summary>
		/// Most texts from here through the rails message come in pairs: a cue-ball-in-hand notice
		/// that gives a reason, and a text starting "Penalty:" that states the same fault.
		/// </summary>
		public static string loidobongcaixuonglo="Penalty: You hit the cue ball into the hole.";
		public static string dichuyenbongcaidochambangnho4="You have cue ball in hand, because total balls touched the rails <4";
		public static string loisobongchambangnho4="Penalty: Total balls touched the rails <4";
		public static string banduocdichuyenbongcaidodanhbongbiloi="You have cue ball in hand.";
		public static string banduocdichuyenbongcaidochambong8truoc="You have cue ball in hand, because your opponent hit ball 8.";
		public static string loichambongtam8truoc="Penalty: You hit ball 8 before being allowed";
		public static string bandichuyenbongcaidodoithudanhsaibong="You have cue ball in hand, because your opponent didn't hit his balls";
		/// <summary>
		/// This text and thangdothoigiantong use a curly apostrophe rather than a straight one, so
		/// the display font needs that character.
		/// </summary>
		public static string loikochambongminh="Penalty: you didn’t hit your ball";
		public static string banduocdichuyenbongcaidokhongvabang="You have cue ball in hand, because no ball touched the rails";
		public static string loikhongbongnaovabang="Penalty: No ball touched the rails";
		/// <summary>
		/// The newline splits the text over two lines.
		/// </summary>
		public static string ketnoibichamxindoi = "Connection is low.\nPlease wait!";
		public static string danhxoaydebilechdich = "Spin shot may change the direction of the balls because of surface friction";
		public static string xindoidongbo = "Please wait ... ";
		public static string ketnoimangcovande = "Low connection!";
		public static string banvuathuchiendanh = "You've hit the ball...";
		public static string keogayduluc = "Pull the stick out enough power to hit cue ball.";
		public static string dichuyenduongdan = "In any area of the table, you can slide and adjust aiming line.";
		public static string chamvaokeotay = "Touch on the power bar and pull out to create force.";
		public static string keocangxa = "The more far you touch the cue ball, The more slow the aim move.";
		public static string daylabimuctieu = "It is object ball.";
		public static string banphaidangnhap="You must login to play";
		public static string doithudangban="Opponent is busy!";
		public static string doithumatketnoi="Opponent is disconnected!";
		/// <summary>
		/// Texts naming Player 1 and Player 2 start here. Each puts its two halves on separate
		/// lines, and the result comes in four variants that differ by which player is named first.
		/// </summary>
		public static string chaomungchoioffile2nguoi="Welcome to you\nPlayers 1 is breaking";
		public static string nguoichoi1thuanguoichoi2thang="Player 1 lose\nPlayer 2 win";
		public static string nguoichoi1thangnguoichoi2thua="Player 1 win\nPlayer 2 lose";
		public static string nguoichoi2thuanguoichoi1thang="Player 2 lose\nPlayer 1 win";
		public static string nguoichoi2thangnguoichoi1thua="Player 2 win\nPlayer 1 lose";
		public static string nguoichoi1maunguoichoi2khoang="Player 1 is solids\nPlayer 2 is stripes";
		public static string nguoichoi1khoangnguoichoi2mau="Player 1 is stripes\nPlayer 2 is solids";
		public static string denluotnguoi1bandichuyencai="It's player 1's turn\nYou have cue ball in hand";
		public static string loidodanhbongcai="Penalty: Hit the cue ball";
		public static string denluotnguoichoi2dichuyenbongcai="It's player 2's turn\nYou have cue ball in hand";
		public static string loidobongcairoixuonglo="Penalty: You hit the cue ball into the hole";
		public static string denluotnguoi1="It's player 1's turn";
		public static string denluotnguoi2="It's player 2's turn";
		public static string dodanhbongbiloi="You hit foul";
		public static string loidokhongdanhbongdachon="Penalty: You hit foul ball";
		public static string loidokhongcobinaovabang="Penalty: No ball touched the rails";
		/// <summary>
		/// Texts where "You" faces a side called "Player" start here, and a turn text below calls
		/// that side "Com".
		/// </summary>
		public static string chaomungthamgianguoichoiphabong="Welcome to play\nPlayer is breaking";
		public static string nguoichoithuamaythang="You lose\nPlayer win";
		public static string nguoichoithangmaythua="You win\nPlayer lose";
		public static string banthangcuoc="You win";
		public static string banthuacuoc="You lose";
		public static string nguoichoimaumaykhoang="You are solids\nPlayer is stripes";
		public static string nguoikhoangmaymau="You are stripes\nPlayer is solids";
		public static string denluotnguoichoidichuyenbongcai="It's your turn\nYou have cue ball in hand";
		public static string loidanhbong="You hit foul";
		public static string denluotmaydichuyenbongcai="It's player's turn\nPlayer has cue ball in hand";
		public static string denluotnguoichoi="It's your turn.";
		public static string denluotnguoimay="It's Com's turn.";
        /// <summary>
        /// The two total-timer texts are the losing and winning sides of the same ending.
        /// </summary>
        public static string ketthucthoigiantong="You lose due to the end of total timer";
        public static string thangdothoigiantong = "You win due to the end of opponent’s total timer";
		public static string linkgame = "https://play.google.com/store/apps/details?id=com.example.pooltour";
		/// <summary>
		/// Leading spaces let each stage name follow another text.
		/// </summary>
		public static string tuket = " Quarterfinal";
		public static string banket = " Semifinal";
		public static string chungket = " Final";
		public static string trandaubatdau = "Match is starting";
		public static string trandaudangdienra = "Match in progress";
		public static string dangchodoithu = "Awaiting players";
		/// <summary>
		/// These lead-ins end with a space so a time can be appended.
		/// </summary>
		public static string chungketbatdausau = "The finals 'll begin in ";
        public static string banke2tbatdausau = "The semifinal 2 will begin in ";
        public static string banke1tbatdausau = "The semifinal 1 will begin in ";
		public static string giaidaubatdausau = "Tournament is starting in ";
	    public static string tendangnhaphoacmatkhaukoderong="Account or pass is empty, please try again!";
    }
}
