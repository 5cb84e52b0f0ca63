using UnityEngine;

namespace Core.Utils
{
	/// <summary>
	/// The one instance of T: the scene's, else a new one on a game object of its own. Init runs once,
	/// at Awake or at the first call to Instance, whichever comes first, so a subclass that overrides
	/// Awake still gets it.
	/// </summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		private static T s_instance;

		private bool m_initialised = false;

		public static T Instance
		{
			get
			{
				if (!s_instance)
				{
					s_instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
				}
				s_instance.EnsureInit();
				return s_instance;
			}
		}

		private void EnsureInit()
		{
			if (!m_initialised)
			{
				m_initialised = true;
				Init();
			}
		}

		protected virtual void Init()
		{
		}

		protected virtual void Awake()
		{
			if (!s_instance)
			{
				s_instance = (T)this;
			}
			EnsureInit();
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void Update()
		{
		}
	}
}
