/* Stands in for Windows' user32 input calls. SendInput writes each record that it is handed, read
   as midibind's WinAPI.Input lays it out, as one line: to standard output, or appended to the file
   that the environment variable USER32_LOG names. MapVirtualKeyA has no keyboard layout and maps
   no key, so it returns 0. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int MapVirtualKeyA( int code , int type )
{
	return 0;
}

void SendInput( int count , const unsigned char *inputs , int size )
{
	const char *log = getenv( "USER32_LOG" );
	FILE *out = log ? fopen( log , "a" ) : stdout;
	for ( int i = 0 ; i < count ; i++ )
	{
		const unsigned char *p = inputs + i * size;
		int type , flags , data;
		unsigned short vk , scan;
		memcpy( &type , p , 4 );
		if ( type == 1 )
		{
			memcpy( &vk , p + 4 , 2 );
			memcpy( &scan , p + 6 , 2 );
			memcpy( &flags , p + 8 , 4 );
			fprintf( out , "key vk=0x%x scan=0x%x flags=0x%x\n" , vk , scan , flags );
		}
		else
		{
			memcpy( &data , p + 12 , 4 );
			memcpy( &flags , p + 16 , 4 );
			fprintf( out , "mouse flags=0x%x data=%d\n" , flags , data );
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
}
