// Stand-in for the Unity player's scene files: a table of the scenes the game loads, each naming
// the objects that carry the game's MonoBehaviours and their first active state. Every other object
// is known by name and made on first use: a public field of a behaviour (made under the
// behaviour's object), GameObject.Find (made at its path) and transform.Find (made as a child).
// Entry forms: "path: Type, Type" puts behaviours on the object at that path; a leading "-" makes
// the object start inactive ("-Dialog*": every object whose name starts so); "*name: Type" is a
// prefab (only its copies live in the scene); "name[n]" gives a public array field n elements;
// "name=other" makes a field of that name refer to the object other ("Class.name=other": that class's
// field only); "name@x,y" places an object at world point (x, y); "Type.*" gives that behaviour's
// fields their own objects, known as "host/field" (two frames whose scripts name their widgets
// alike), but for names the table or an alias already gives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class UnityPlayer
	{
		static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
		{
			{ "Game", new string[] {
				"UI Root: Control, processMessage, ListAudio",
				"UI Root/FramePublic: PublicControl",
				"-UI Root/FrameLogin: LoginControl",
				"-UI Root/FrameMenu: MenuControl",
				"-UI Root/FrameSimple: SelectSimpleTour",
				"-UI Root/FrameTour: SelectTour",
				"-UI Root/FrameLuckyBox: Luckybox",
				"-UI Root/FrameReconnect: Reconnect",
				"-UI Root/FrameGameOver: GameOver",
				"-UI Root/FrameGameOverTatTay: GameOverTatTay",
				"-UI Root/FramePublic/PanelInvite: FindPlayer",
				"-UI Root/FrameMenu/sScrollText: ScrollTextOnGame",
				"-UI Root/sDialogLevelup: LevelUp, hieu_ung_tang_level", "UI Root/sDialogLevelup/tvtitledialoglevelup",
				"-UI Root/ackcontrol: AckControl",
				"*hieu_ung: destroy_Obj",
				"FrameWorld=FrameTour", "ScrollWorld=ScrollTour", "FrameGameover=FrameGameOver", "FrameGameoverTatTay=FrameGameOverTatTay", "GameOverTatTay.FrameGameOver=FrameGameOverTatTay",
				"PublicBottom=Bottom", "BottomPublic=Bottom", "PublicTotalMoney=TopTotalMoney", "TotalMoney=TopTotalMoney",
				"-Bottom", "-TopTotalMoney", "-PublicBottom", "-PublicTotalMoney", "-ScrollMenu", "-ScrollSimple", "-ScrollTour", "-sAllProfile",
				"-DialogLoginUser", "-DialogSignUp", "-DialogPlayOffline", "-DialogInvite", "-DialogInviteTatTay", "-DialogRecon30s", "-DialogBuySpin",
				"-PanelLoading", "-PanelBaotri", "-PanelInvite", "-FrameLoading", "-FrameDialogInvite", "-FrameButtonInvite", "-sFrameDialogReconnect",
				"-sDialogQuit", "-sDialogUpdate", "-sDialogRate", "-sFrameReq", "-sFrameDialogNotification", "-sSelectOffline", "-sDialog", "-sBack",
				"-sFrameChat", "-MessYou", "-MessOther", "-sWin", "-sbonus", "-particle01", "-paticle02",
				"-FrameDialogDisconnect", "-FrameDialogReconnect", "-FrameDialogSimpleTour", "-FrameDialogQuitGame", "-FrameLoadding",
				"UI Root/FramePublic/sFrameMessage/stvMessage", "UI Root/FrameLogin/DialogLoginUser/sUserName", "UI Root/FrameLogin/DialogLoginUser/sPass",
				"UI Root/FrameLogin/DialogSignUp/sRUserName", "UI Root/FrameLogin/DialogSignUp/sRPass", "UI Root/FrameLogin/DialogSignUp/sRRePass",
				"UI Root/FrameLogin/PanelBaotri/tvminbaotri", "UI Root/FramePublic/sFrameMoiDau/tvnamemoidau", "UI Root/FramePublic/sFrameMoiDau/tvchipmoidau",
				"UI Root/FramePublic/sFrameMoiDauTour/tvcointour", "UI Root/FramePublic/sFrameMoiDauTour/sicontour", "UI Root/FramePublic/sFrameMoiDauTatTay/cshowinvitetattay",
				"sFrameMessage@0,20", "sPivotOffMessage@0,20", "sFrameMoiDau@0,20", "spivotoffmoidau@0,20", "sFrameMoiDauTatTay@0,20",
				"sFrameMoiDauTour@0,20", "spivotoffmoidautaytay@0,20",
				"NumPlayer[9]", "arrObjectAchi[5]", "arrtvNumAchi[5]",
				"SelectTour.NumPlayer=NumTour", "SelectTour.sFrameReq=sFrameReqTour", "SelectTour.tvReqMoney=tvReqMoneyTour", "UI Root/FrameTour/sFrameReqTour/tvReqMoneyTour", "-sFrameReqTour", "SelectSimpleTour.ScrollTour=ScrollSimple", "SelectSimpleTour.PanelTour=FrameSimple", "PanelTour=FrameTour",
				"ScrollTourView=ScrollTour", "PanelMenu=FrameMenu", "ScrollMenuView=ScrollMenu",
				"UI Root/FrameMenu/sFrameDialogNotification/tvcontentnotification", "UI Root/FrameMenu/sScrollText/sFrame/tvscrolltext", "-sFrame",
				"pivotxon@8,11", "pivotxoff@-8,11",
				"PublicControl.PanelBaotri=PanelBaotriPublic", "PublicControl.tvminbaotri=tvminbaotripublic", "-PanelBaotriPublic", "UI Root/FramePublic/PanelBaotriPublic/tvminbaotripublic",
			} },
			{ "Shop", new string[] {
				"UI Root: ShopPublic, processMessage, ListAudio, MessagePublic, CheatGame",
				"UI Root/FrameShop: ShopControl",
				"-UI Root/FrameMuaGold: MuaGoldControl",
				"-UI Root/FrameJewel: MuaKimCuong",
				"-UI Root/FrameBuyStick: ShopStickControl",
				"-UI Root/PanelRecon: ShopRecon",
				"UI Root/sFrameMessage/stvMessage", "sFrameMessage@0,20", "sPivotOffMessage@0,20",
				"FrameKimCuong=FrameJewel", "PanelKimCuong=FrameJewel", "PanelMuaJewel=FrameJewel", "PanelGold=FrameMuaGold", "PanelMuaGold=FrameMuaGold", "PanelShop=FrameShop",
				"MuaGoldControl.*", "MuaKimCuong.*", "*itemstick", "-FrameGiftCodeDialog", "-Frameloading", "-sSaleimage",
			} },
			{ "Inbox", new string[] {
				"UI Root: Inbox, processMessage, ListAudio, MessagePublic",
				"UI Root/sFrameMessage/stvMessage", "sFrameMessage@0,20", "sPivotOffMessage@0,20",
				"*itemthongtin: ItemInbox", "*itemthuong: ItemInbox", "*itemkhuyenmai: ItemInbox", "*itemthanhtich", "-DetailThongTin", "-lbnothuong", "-lbnokhuyenmai",
				"UI Root/Thongtin/ScrollviewThongtin/GridThongtin", "UI Root/Thongtin/DetailThongTin/tvtitle", "UI Root/Thongtin/DetailThongTin/tvcontent",
				"UI Root/Thuong/GridThuong", "UI Root/Thuong/lbnothuong", "UI Root/KhuyenMai/GridKhuyenMai", "UI Root/KhuyenMai/lbnokhuyenmai",
				"UI Root/ThanhTich/GridThanhTich",
			} },
			{ "Info", new string[] { "UI Root: InfoPlayer, ListAudio", "arrObjectAchi[5]", "arrtvNumAchi[5]" } },
			{ "Rank", new string[] {
				"UI Root: RankControl, processMessage, ListAudio", "*itemrank", "*itemrankother", "-norank", "-FrameLoading", "-myranktop", "-myrankother",
				"UI Root/myranktop/stopmyrank", "UI Root/myrankother/tvtopmyrank",
			} },
			{ "Setting", new string[] {
				"UI Root: SettingControl, processMessage, ListAudio, MessagePublic",
				"UI Root/sFrameMessage/stvMessage", "sFrameMessage@0,20", "sPivotOffMessage@0,20", "-DialogRepass",
			} },
			{ "TroGiup", new string[] {
				"UI Root: TroGiupControl, processMessage, ListAudio, MessagePublic",
				"UI Root/webviewscene: UniWebView",
				"UI Root/sFrameMessage/stvMessage", "sFrameMessage@0,20", "sPivotOffMessage@0,20", "-FrameListLyDo", "-tvdefaultcontent",
				"UI Root/obLuatchoi/loaddingluatchoi", "UI Root/obLuatchoi/tvdefaultcontent", "UI Root/obGoiy/buttonlydo", "UI Root/obGoiy/tvlydoname",
				"UI Root/obGoiy/tvnoidung", "UI Root/obGoiy/FrameListLyDo",
			} },
			// PublicTour opens one of its three panels (FindTour's search, ViewTour's bracket, which
			// FindTour calls PanelTour, GameOverTour's final); the logo, the gold and the back button
			// (PublicTour.CallBack) are the scene's own. The final's names under the bracket and under
			// the result are two sets.
			{ "Tournament", new string[] {
				"UI Root: PublicTour, processMessage, AckControl, TourPublic, AudioTour",
				"UI Root/sLogo", "UI Root/lbmoneytotal", "UI Root/sBack", "-UI Root/PanelQuitGame",
				"-UI Root/FanelFindTour: FindTour",
				"-UI Root/PanelGameOver: GameOverTour",
				"-UI Root/PanelViewTour: ViewTour",
				"UI Root/sFrameMessage/stvMessage", "sFrameMessage@0,20", "sPivotOffMessage@0,20",
				"PanelFindTour=FanelFindTour", "PanelTour=PanelViewTour", "GameOverTour.*",
				"-sFrameChat", "-MessYou", "-MessOther", "-sWin", "-buttonshareface", "-buttonsharetweter", "-sAddXp", "-swon*", "-sbglose*",
			} },
			{ "FindPlayer", new string[] { "UI Root: FindPlayer, processMessage, AckControl, ListAudio" } },
			// GamePlayHelpScene has no script in src: the scene is empty.
			{ "GamePlayHelpScene", new string[] { } },
			// At the computer's table the cue picker (FrameStick) is NGUI's, under the UI root.
			{ "GamePlayComputerScene", new string[] {
				"Total: OfflineControl, processMessage, OfflineClientMoveBall, OfflineEightBallClientGamePlay, OfflineStick, OfflineClientClickManager, OfflineEightBallTimeLine",
				"Total/HitPoint: OfflineHitPoint", "Total/sFrameMessage/stvMessage", "UI Root/FrameStick/StickGrid", "Total/PelroDexObjectsForPlay/cuestick",
				"-sDialog", "-FrameStick", "*itemstick1", "*itemstick2",
				"sFrameMessage@0,20", "sPivotOffMessage@0,20", "sFrameMenu@0,20", "pivotmenuoff@0,20", "HitPoint@-10,-8",
			} },
			{ "GamePlayLowAIComputerScene", new string[] {
				"Total: OfflineControl, processMessage, OfflineLowAIClientMoveBall, OfflineLowAIEightBallClientGamePlay, OfflineLowAIStick, OfflineLowAIClientClickManager",
				"Total/BallMenuScript: OfflineLowAIBallMenuManager",
				"Total/HitPoint: OfflineLowAIHitPoint", "Total/sFrameMessage/stvMessage", "UI Root/FrameStick/StickGrid", "Total/PelroDexObjectsForPlay/cuestick",
				"-sDialog", "-FrameStick", "-BallMenuShadow*", "*itemstick1", "*itemstick2",
				"sFrameMessage@0,20", "sPivotOffMessage@0,20", "sFrameMenu@0,20", "pivotmenuoff@0,20", "HitPoint@-10,-8",
			} },
			// The table: Total carries the scene's controllers; moveballscript and gameplayscript
			// start off and are switched on in turn (playcontrol, then ClientMoveBall); the loading
			// screen outside Total takes the person back to scene Game when the game has hidden Total.
			{ "GamePlayScene", new string[] {
				"Total: playcontrol, processMessage, AckControl, DisConnectManager, PhysicCore, TotalTimer, Stick, ClientClickManager, WindownControl, MainListAudio",
				"-Total/moveballscript: ClientMoveBall",
				"-Total/gameplayscript: EightBallClientGamePlay, EightBallTimeLine, EightBallMoveCueBall",
				"Total/Messages: OfflineBrimeZaMessageManager",
				"Total/BallMenuScript: BallMenuManager",
				"Total/callhole: CallHole, CallHoleRecv",
				"Total/hitpoint: HitPoint",
				"-loadingObject: LoadingControl",
				"totalObject=Total",
				"Total/PelroDexObjectsForPlay/Balls", "Total/PelroDexObjectsForPlay/cuestick", "Total/PelroDexObjectsForPlay/MoveBall",
				"Total/OnlyStick/StickMove", "Total/ForStick/StickBg", "Total/ForStick/StickBgShadow", "StickMove@7.3,-5.5", "StickBg@7.3,-5.5", "StickBgShadow@7.3,-5.5",
				"Total/hitpoint/bighitpoint", "Total/hitpoint/hitpointred", "bighitpoint@1.25,0", "-bighitpoint",
				"Total/FrameInfo/sProAvatar", "Total/FrameInfo/tvname", "Total/FrameInfo/tvlevel", "Total/FrameInfo/tvachi", "Total/FrameInfo/sproStick",
				"Total/FrameInfo/moneymax", "Total/FrameInfo/moneyearn", "Total/FrameInfo/moneywin", "Total/FrameInfo/totalball", "Total/FrameInfo/win",
				"Total/FrameInfo/wintour", "Total/FrameInfo/tilethang", "Total/FrameInfo/winconsec",
				"-poker", "-callpoker*", "-bgwinmes", "-FrameInfo",
				"sFrameMessage@0,20", "sPivotOffMessage@0,20",
			} },
			// The table against a virtual opponent: as GamePlayScene, but the ball mover starts on
			// (it waits for OfflineBrimeZaControl) and the loading screen routes by itself (Game, or
			// Tournament in a tournament).
			{ "GamePlayBrimeZaComputerScene", new string[] {
				"Total: OfflineBrimeZaControl, processMessage, AckControl, OfflineDisConnectManager, OfflineBrimeZaPhysicCore, OfflineBrimeZaStick, OfflineBrimeZaTotalTimer, OfflineBrimeZaClientClickManager, WindownControl, MainListAudio, BuyStickOffline, ChatInGameControl",
				"Total/moveballscript: OfflineBrimeZaClientMoveBall",
				"-Total/gameplayscript: OfflineBrimeZaEightBallClientGamePlay, OfflineBrimeZaEightBallTimeLine, OfflineBrimeZaEightBallMoveCueBall",
				"Total/BallMesScript: OfflineBrimeZaMessageManager",
				"Total/BallMenuScript: OfflineLowAIBallMenuManager",
				"Total/callhole: OfflineBrimeZaCallHole, OfflineBrimeZaCallHoleAI",
				"Total/hitpoint: OfflineBrimeZaHitPoint",
				"-loadingObject: OfflineBrimeZaRangoaiControl",
				"totalObject=Total",
				"Total/PelroDexObjectsForPlay/Balls", "Total/PelroDexObjectsForPlay/cuestick", "Total/PelroDexObjectsForPlay/MoveBall",
				"Total/OnlyStick/StickMove", "Total/ForStick/StickBg", "Total/ForStick/StickBgShadow", "StickMove@7.3,-5.5", "StickBg@7.3,-5.5", "StickBgShadow@7.3,-5.5",
				"Total/hitpoint/bighitpoint/hitpointred", "bighitpoint@1.25,0", "-bighitpoint",
				"Total/sFrameMessage/stvMessage", "sFrameMessage@0,20", "sPivotOffMessage@0,20",
				"Total/MessOther/tvMessOther", "-MessOther", "-sFrameMenu", "-poker", "-callpoker*", "-bgwinmes", "-FrameInfo",
			} },
		};

		static readonly HashSet<string> startInactive = new HashSet<string>();
		static readonly HashSet<string> prefabs = new HashSet<string>();
		static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int>();
		static readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
		static readonly Dictionary<string, Vector3> positions = new Dictionary<string, Vector3>();
		static readonly HashSet<string> scoped = new HashSet<string>();

		static bool StartsInactive(string name)
		{
			name = name.Substring(name.LastIndexOf('/') + 1);
			foreach (string n in startInactive)
				if (n == name || n.EndsWith("*") && name.StartsWith(n.Substring(0, n.Length - 1))) return true;
			return false;
		}

		// A prefab lives outside the scene: only Instantiate's copies are in it.
		static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			RemoveRoot(go);
			go.prefab = true;
			named[name] = go;
			return go;
		}

		static void Load(string name)
		{
			foreach (GameObject go in rootOrder.ToArray()) Destroy(go);
			named.Clear();
			invokes.Clear();
			startInactive.Clear();
			prefabs.Clear();
			arraySizes.Clear();
			aliases.Clear();
			positions.Clear();
			scoped.Clear();
			scene = name;
			building = true;
			string[] entries;
			scenes.TryGetValue(name, out entries);
			List<string> objects = new List<string>();
			foreach (string raw in entries ?? new string[0])
			{
				string entry = raw.Trim().TrimStart('-', '*');
				int mark = entry.IndexOfAny(new[] { '[', '=', '@', ':', '/' });
				char kind = mark > 0 ? entry[mark] : ' ';
				if (kind == '[') arraySizes[entry.Substring(0, mark)] = int.Parse(entry.Substring(mark + 1).TrimEnd(']'));
				else if (kind == '=') aliases[entry.Substring(0, mark)] = entry.Substring(mark + 1);
				else if (kind == '@')
				{
					string[] xy = entry.Substring(mark + 1).Split(',');
					positions[entry.Substring(0, mark)] = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0f);
				}
				else if (entry.EndsWith(".*")) scoped.Add(entry.Substring(0, entry.Length - 2));
				else if (raw.Trim().StartsWith("*")) prefabs.Add(entry.Split(':')[0].Trim());
				else if (raw.Trim().StartsWith("-") && kind == ' ') startInactive.Add(entry);
				if (kind == ':' || kind == '/') objects.Add(raw.Trim());
			}
			foreach (string raw in objects)
			{
				string entry = raw.TrimStart('-', '*');
				string[] parts = entry.Split(':');
				string path = parts[0].Trim();
				GameObject go = raw.StartsWith("*") ? Prefab(path) : Find(path);
				if (raw.StartsWith("-")) go.activeSelf = false;
				if (parts.Length > 1)
					foreach (string type in parts[1].Split(','))
						go.AddComponent(Type.GetType(type.Trim(), true));
			}
			foreach (MonoBehaviour m in behaviours.ToArray()) Inject(m);
			building = false;
			foreach (MonoBehaviour m in behaviours.ToArray())
				if (!m.destroyed) Refresh(m);
		}

		// Fills a behaviour's public scene references the way the scene file would: objects by the
		// field's name, components on them, placeholder sprites and sounds.
		static void Inject(MonoBehaviour m)
		{
			if (m.gameObject.prefab || m is UIRect) return;
			foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.GetValue(m) != null || !typeof(Object).IsAssignableFrom(t.IsArray ? t.GetElementType() : t)) continue;
				string name;
				if (!aliases.TryGetValue(m.GetType().Name + "." + f.Name, out name)) name = f.Name;
				if (t.IsArray)
				{
					int n;
					if (!arraySizes.TryGetValue(f.Name, out n)) n = 10;
					Array a = Array.CreateInstance(t.GetElementType(), n);
					for (int i = 0; i < n; i++) a.SetValue(Reference(t.GetElementType(), name + i, m.gameObject), i);
					f.SetValue(m, a);
				}
				else if (scoped.Contains(m.GetType().Name) && name == f.Name && !aliases.ContainsKey(f.Name) && !named.ContainsKey(f.Name))
					f.SetValue(m, Reference(t, m.gameObject.name + "/" + f.Name, m.gameObject));
				else f.SetValue(m, Reference(t, name, m.gameObject));
			}
		}

		static object Reference(Type t, string name, GameObject host)
		{
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go;
				if (aliases.ContainsKey(name)) name = aliases[name];
				if (!named.TryGetValue(name, out go))
				{
					go = prefabs.Contains(name) ? Prefab(name) : Object(name, host, !StartsInactive(name));
				}
				if (t == typeof(GameObject)) return go;
				foreach (Component c in go.components)
					if (t.IsInstanceOfType(c)) return c;
				return go.AddComponent(t);
			}
			Object placeholder = (Object)Activator.CreateInstance(t);
			placeholder.name = name;
			return placeholder;
		}
	}
}
