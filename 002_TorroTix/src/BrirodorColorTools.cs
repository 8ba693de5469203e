/*
 * Turns a hex colour string into an opaque System.Drawing.Color by reading its last six characters
 * as red, green and blue pairs, so "#FF8040" gives 255, 128, 64.
 */
using System;
using System.Windows.Media;

public class BrirodorColorTools
{
    public static System.Drawing.Color ToColor(string color)
    {
        int strLength = color.Length;
        string str = color;
        // Longer input keeps only its tail. Input shorter than six characters makes Substring
        // throw.
        if (strLength > 6)
            str = color.Substring(strLength - 6, 6);
        int red = 0, green = 0, blue = 0;
        red = Convert.ToInt32(str.Substring(0, 2), 16);
        green = Convert.ToInt32(str.Substring(2, 2), 16);
        blue = Convert.ToInt32(str.Substring(4, 2), 16);
        System.Drawing.Color col = System.Drawing.Color.FromArgb(red, green, blue);
        return col;
    }
}
