/*
 * The workbench a case stands on: its outside connectors (mains, monitor), which the auto-connect
 * upgrade plugs into the case.
 */
using UnityEngine;

public class WorkStation : MonoBehaviour
{
    public PowerConnector[] m_connectors;
}
