/*
 * Holds a pair of double x and y coordinates as public fields.
 */
using UnityEngine;

namespace UnityPluginForWindowsPhone {
	public class Point2D {
		public double x;
		public double y;
		public Point2D(double x,double y) {
			this.x = x;
			this.y = y;
		}
	}
}
