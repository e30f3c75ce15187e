/*
 * Prints an interpolated Y, two magnitude-based number formats, and a limit message whose %V
 * markers are filled from an E01 entry.
 */
using System;
using clUtilities;

Console.WriteLine("Y at X=2 on (0,1)-(4,9): " + Utilities.Get_YLinear(2, 0, 1, 4, 9));
Console.WriteLine("DM(123.456): " + Utilities.DM(123.456) + ", DM(0.0123): " + Utilities.DM(0.0123));

string sMsg = "Value %V  above limit %V";
string[] sStr = cExceptions.FormatMessage("", "E01", 12.5, 10).TrimEnd('/').Split('_');
Console.WriteLine(CMsgFixed.MsgFixed(cExceptions.ComposeMsg(ref sMsg, -999, sStr, ".", ","), sRoutine: "Example"));
