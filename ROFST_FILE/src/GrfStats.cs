/*
 * Parses a graphics record from a text string into a file name, a time value and a scaled height
 * and width. Load reads three fields ended by newlines, then a fourth field that runs to the end
 * of the string or to a '\0' character. The last three fields are parsed as hexadecimal. Clear
 * resets every field to empty or zero.
 */
using System;
using System.Text;

namespace ROFST_FILE
{
    public struct GrfStats
    {
        public string PixFileName;
        public int PixFileTime;
        public int PixFileHeight;
        public int PixFileWidth;

        public void Clear()
        {
            PixFileName = "";
            PixFileTime = 0;
            PixFileHeight = 0;
            PixFileWidth = 0;
        }

        /// <summary>
        /// The first three fields must each end in a newline or a '\0' inside the string, because
        /// those loops index without checking the length. For example, "pic\n1A\n10\n10" gives name
        /// "pic", time 26, height 1920 and width 960.
        /// </summary>
        public void Load( string instr)
        {
            short PixToMeters_Vertical = 120;
            short PixToMeters_Horizontal = 60;

            StringBuilder sb = new StringBuilder();
            int index = 0;
            bool EOFFlag = false;

            while((!EOFFlag) && (instr[index]!= 0))
            {
                if( instr[index] == '\n' )
                    EOFFlag = true;
                else
                {
                    sb.Append( instr[index] );
                }
                index++;
            }

            // If the first field stopped at '\0' instead of a newline, PixFileName keeps whatever
            // value it had before.
            if( EOFFlag == true )
            {
                PixFileName = sb.ToString();
            }

            EOFFlag = false;
            sb.Remove( 0, sb.Length );

            while( (!EOFFlag) && (instr[index]!= 0) )
            {
                if( instr[index] == '\n' )
                    EOFFlag = true;
                else
                {
                    sb.Append( instr[index] );
                }
                index++;
            }

            PixFileTime = System.Convert.ToInt32( sb.ToString(), 16 );
            EOFFlag = false;
            sb.Remove( 0, sb.Length );

            while( (!EOFFlag) && (instr[index]!= 0) )
            {
                if( instr[index] == '\n' )
                    EOFFlag = true;
                else
                {
                    sb.Append( instr[index] );
                }
                index++;
            }

            // Convert.ToInt16 with base 16 reads four-digit values from 8000 upward as negative,
            // so FFFF becomes -1 before scaling.
            PixFileHeight = System.Convert.ToInt16( sb.ToString(), 16 );
            // Scaled by 120, so a height of 0x10 becomes 1920.
            PixFileHeight *= PixToMeters_Vertical;
            sb.Remove( 0, sb.Length );

            // The last field needs no terminator, because this loop also stops at the end of the
            // string.
            while(index < instr.Length && instr[index] != 0)
            {
                sb.Append( instr[index] );
                index++;
            }
            PixFileWidth = System.Convert.ToInt16( sb.ToString(), 16 );
            // Scaled by 60, so a width of 0x10 becomes 960.
            PixFileWidth *= PixToMeters_Horizontal;
        }

    };
}
