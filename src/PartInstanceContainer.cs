/*
 * Sits on an installed part's object and holds the PartInstance it was made from.
 */
using UnityEngine;

public class PartInstanceContainer : MonoBehaviour
{
	public PartInstance m_instance;

	public PartInstance GetInstance()
	{
		return m_instance;
	}
}
