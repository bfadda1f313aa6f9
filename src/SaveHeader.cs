/*
 * The first line of a save file: enough to list the save (name, game mode, time) without reading
 * the rest.
 */
using System;

public class SaveHeader
{
    public string m_name;
    public GameMode m_gameMode;
    public DateTime m_time;
}
