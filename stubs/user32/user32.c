/* Stands in for Windows' user32 input calls. SendInput takes the native INPUT records and, as
   Windows does, refuses them all, returning 0, when the size that it is handed is not theirs. It
   writes each record as one line: to standard output, or appended to the file that the environment
   variable USER32_LOG names. MapVirtualKeyA has no keyboard layout and maps no key, so it returns 0. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

typedef struct
{
	int32_t dx , dy;
	uint32_t mouseData , dwFlags , time;
	uintptr_t dwExtraInfo;
} MOUSEINPUT;

typedef struct
{
	uint16_t wVk , wScan;
	uint32_t dwFlags , time;
	uintptr_t dwExtraInfo;
} KEYBDINPUT;

typedef struct
{
	uint32_t type;
	union
	{
		MOUSEINPUT mi;
		KEYBDINPUT ki;
	};
} INPUT;

int MapVirtualKeyA( int code , int type )
{
	return 0;
}

unsigned SendInput( unsigned count , const INPUT *inputs , int size )
{
	if ( size != sizeof( INPUT ) )
	{
		return 0;
	}
	const char *log = getenv( "USER32_LOG" );
	FILE *out = log ? fopen( log , "a" ) : stdout;
	for ( unsigned i = 0 ; i < count ; i++ )
	{
		if ( inputs[ i ].type == 1 )
		{
			fprintf( out , "key vk=0x%x scan=0x%x flags=0x%x\n" , inputs[ i ].ki.wVk , inputs[ i ].ki.wScan , inputs[ i ].ki.dwFlags );
		}
		else
		{
			fprintf( out , "mouse flags=0x%x data=%d\n" , inputs[ i ].mi.dwFlags , (int)inputs[ i ].mi.mouseData );
		}
	}
	if ( log )
	{
		fclose( out );
	}
	else
	{
		fflush( out );
	}
	return count;
}
