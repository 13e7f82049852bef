/*
 * Holds one static GameObject reference, reachable without an instance.
 */
using UnityEngine;
namespace controls
{
	public class Apps {
		public static GameObject FindSimpleLayer;
	}
}
