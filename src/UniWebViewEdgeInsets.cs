using System;

/// <summary>
/// Insets for the UniWebView.
/// 
/// It is actually a margin which make UniWebView does not cover the whole screen. The part
/// in screen but not belong to UniWebView can be threated as a part of Unity game.
/// </summary>
[Serializable]
public class UniWebViewEdgeInsets {
	/// <summary>
	/// Top part inset.
	/// </summary>
	public int top;
	/// <summary>
	/// Left part inset.
	/// </summary>
	public int left;
	/// <summary>
	/// Bottom part inset.
	/// </summary>
	public int bottom;
	/// <summary>
	/// Right part inset.
	/// </summary>
	public int right;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="UniWebViewEdgeInsets"/> class.
	/// </summary>
	/// <param name="aTop">A top.</param>
	/// <param name="aLeft">A left.</param>
	/// <param name="aBottom">A bottom.</param>
	/// <param name="aRight">A right.</param>
	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight){
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}
	
	public override int GetHashCode() {
		// Uses the sum, so equal insets hash equally as Equals requires. (1,0,0,0) and (0,1,0,0)
		// collide.
		return (top + left + bottom + right).GetHashCode(); 
	}
	
	public override bool Equals(object obj)
	{
		if (obj == null || GetType() != obj.GetType()) return false;
		
		UniWebViewEdgeInsets otherInsets = (UniWebViewEdgeInsets)obj;
		return top == otherInsets.top && left == otherInsets.left && bottom == otherInsets.bottom && right == otherInsets.right;
	}
	
	public static bool operator == (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
	{
		// A null left operand throws NullReferenceException. A null right operand yields false
		// through Equals.
		return inset1.Equals(inset2);
	}
	
	public static bool operator != (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
	{
		return !inset1.Equals(inset2);
	}
}
