namespace OfflineBrimeZaAssemblyCSharp
{
	/// <summary>
	/// The physics engine: the rack, a shot, the balls' motion, collisions and pockets, and the
	/// facts of the last shot that the table's rules read.
	/// </summary>
	class myProgram
	{
		public static BallsType balls;
		public static BordersType walls;

		public static int ballfirsttouch;
		public static bool newballinhole, ball0inhole, ball8inhole, bigballinwall, smallballinwall;
		public static int holeball8in, numberballinhole, numberballinwall, numberballouttable;
		public static int[] bih = new int[16];
		public static int[] bot = new int[16];
		public static int selectedhole;
		public static bool holeselectedhasballin, holeselectedhasbigball, holeselectedhassmallball;

		public static void Init() { }

		public static void Init(int[] newpos, double[] newarc, bool restore, float[] posx, float[] posy, int[] ingame) { }

		public static void resetb() { }

		public static void resetballinformation() { }

		public static void PlayShot(float dx, float dy, float dz, float power, float hitx, float hity) { }

		public static int proceed_dt(BallsType balls, BordersType walls, float dt) { return 0; }
	}
}
