/*
 * The tests' one console capture: runs a body with Console.Out sent to a buffer, puts the console
 * back however the body ends, and returns what it printed with "\r" removed.
 */
using System;
using System.IO;

static class HostOutput
{
    public static string Capture(Action body)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            body();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Replace("\r", "");
    }
}
