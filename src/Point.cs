/// <summary>
/// A mutable pair of board coordinates; X and Y are -1 until set.
/// </summary>
public class Point
{
		private int _x = -1;
		private int _y = -1;
		public int X { get { return _x; } set { _x = value; } }
		public int Y { get { return _y; } set { _y = value; } }
}
