/*
 * Holds a terminal's ordinal, owning block and board label with a scaled rectangle, and hit-tests
 * points against that rectangle, inclusive on every edge.
 */
namespace Mibedor.Devices
{
	class IOTerminalData {
		int ordinal;
		IOBlockData block;
		string boardName;
		int x1;
		int x2;
		int y1;
		int y2;

		public int Ordinal { get { return ordinal; } }
		public IOBlockData Block { get { return block; } }
		public string BoardLabel { get { return boardName; } }

		public bool Contains(int x, int y) {
			if (x >= x1 && x <= x2)
				if (y >= y1 && y <= y2)
					return true;
			return false;
		}

		public IOTerminalData(int ord, IOBlockData pBlock, string desc, int x, int y, int w, int h, float scaler) {
			ordinal = ord;
			block = pBlock;
			boardName = desc;
			x1 = (int)(x * scaler);
			y1 = (int)(y * scaler);
			// Width is scaled and truncated apart from x, so x=10, w=5 and scaler=1.5 give x1=15
			// and x2=15+7=22.
			x2 = x1 + (int)(w * scaler);
			y2 = y1 + (int)(h * scaler);
		}
	}
}
