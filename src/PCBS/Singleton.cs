/*
 * Accessor for a manager that the game keeps one of: the scene's T, or a new object carrying one
 * when the scene has none yet.
 */
using UnityEngine;

namespace PCBS
{
	public static class Singleton<T> where T : Component
	{
		static T s_instance;

		public static T Instance
		{
			get
			{
				if (!s_instance)
				{
					s_instance = Object.FindObjectOfType<T>();
				}
				if (!s_instance)
				{
					s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return s_instance;
			}
		}
	}
}
