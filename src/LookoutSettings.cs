/*
 * Where the camera looks from while the player relaxes at a lookout spot (bench, couch).
 */
using System;
using UnityEngine;

[Serializable]
public class LookoutSettings
{
    public Transform m_view;
}
