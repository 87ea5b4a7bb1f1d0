/*
 * Named flag values for keyboard strokes and mouse actions; KEY_DOWN is zero, so a key press sets
 * no flag bits.
 */
namespace midibind
{
	enum KeyboardStroke
	{
		KEY_DOWN = 0 ,
		KEY_UP = 0x0002 ,
	}

	enum MouseStroke
	{
		MOVE = 0x0001,
		LEFT_DOWN = 0x0002,
		LEFT_UP = 0x0004,
		RIGHT_DOWN = 0x0008,
		RIGHT_UP = 0x0010,
		MIDDLE_DOWN = 0x0020,
		MIDDLE_UP = 0x0040,
		X_DOWN = 0x0080 ,
		X_UP = 0x0100 ,
		WHEEL = 0x0800 ,
	}
}
