using System;
using System.Runtime.InteropServices;

namespace midibind
{
	static class WinAPI
	{
		/// <summary>
		/// Flag value for sending a character rather than a virtual key.
		/// </summary>
		public const int KBD_UNICODE = 0x0004;
		public const Int16 VK_SHIFT = 0x10;
		public const Int16 VK_CONTROL = 0x11;
		public const Int16 VK_MENU = 0x12;

		/// <summary>
		/// MapVirtualKeyA is the ANSI entry point, bound explicitly.
		/// </summary>
		[DllImport( "user32.dll" , EntryPoint = "MapVirtualKeyA" )]
		public static extern int MapVirtualKey( int wCode , int wMapType );

		/// <summary>
		/// Field order and sizes must match the native keyboard input record exactly, because
		/// SendInput reads it raw.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		public struct KeyboardInput
		{
			public Int16 VirtualKey;
			public Int16 ScanCode;
			public int Flags;
			public int Time;
			public IntPtr ExtraInfo;
		}

		[StructLayout( LayoutKind.Sequential )]
		public struct MouseInput
		{
			public int X;
			public int Y;
			public int Data;
			public int Flags;
			public int Time;
			public IntPtr ExtraInfo;
		}

		public struct HardwareInput
		{
			public int uMsg;
			public Int16 wParamL;
			public Int16 wParamH;
		}

		/// <summary>
		/// The three members overlap to mirror the native union; Type selects which one is read.
		/// </summary>
		[StructLayout( LayoutKind.Explicit )]
		public struct InputUnion
		{
			[FieldOffset( 0 )]
			public MouseInput Mouse;
			[FieldOffset( 0 )]
			public KeyboardInput Keyboard;
			[FieldOffset( 0 )]
			public HardwareInput Hardware;
		}

		/// <summary>
		/// The union follows Type at its pointer-sized alignment: offset 4 in a 32-bit process, 8 in a
		/// 64-bit one.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		public struct Input
		{
			public int Type;
			public InputUnion Union;
		}

		/// <summary>
		/// cbsize must be the marshalled size of Input, or the call rejects the array.
		/// </summary>
		[DllImport( "user32.dll" )]
		public static extern void SendInput( int nInputs , Input[] pInputs , int cbsize );
	}
}
