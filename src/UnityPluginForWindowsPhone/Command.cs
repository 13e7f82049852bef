namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// Command bytes named in the code. LOGOUT and VAOLAI are the bytes that the same payloads are
	/// sent with elsewhere (99, 58). doimatkhau and FEEDBACK have no such literal: 88 and 89 are
	/// used by no other command in either direction.
	/// </summary>
	public class Command
	{
		public const byte VAOLAI = 58;
		public const byte doimatkhau = 88;
		public const byte FEEDBACK = 89;
		public const byte LOGOUT = 99;
	}
}
