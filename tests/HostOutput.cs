/*
 * The tests' one console capture: runs a body with Console.Out sent to a buffer, puts the console
 * back however the body ends, and returns what it printed with "\r" removed; and the host run on a
 * fresh scene through it.
 */
using System;
using System.IO;
using UnityEngine;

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

    // Runs the host on a fresh scene and returns what it printed; the input mode goes back to the keyboard.
    public static string Run(params string[] args)
    {
        EngineLoop.Reset();
        try
        {
            return Capture(() => Program.Main(args));
        }
        finally
        {
            PCBSInput.m_inputMode = PCBSInput.Mode.KEYBOARD;
        }
    }
}
