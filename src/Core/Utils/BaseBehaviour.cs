using UnityEngine;

namespace Core.Utils
{
	/// <summary>
	/// A MonoBehaviour whose Unity messages can be overridden.
	/// </summary>
	public class BaseBehaviour : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}

		protected virtual void OnDestroy()
		{
		}
	}
}
