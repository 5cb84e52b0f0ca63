using UnityEngine;

namespace Core.Utils
{
	/// <summary>
	/// A popup made from the prefab at a Resources path. The back key calls OnBackPressed, which closes
	/// it unless a popup says otherwise.
	/// </summary>
	public class PopupBase : MonoBehaviour
	{
		public static T ShowPopup<T>(string path) where T : PopupBase
		{
			return ShowPopup<T>(path, null);
		}

		public static T ShowPopup<T>(string path, Transform parent) where T : PopupBase
		{
			GameObject popup = Instantiate(Resources.Load<GameObject>(path), parent);
			return popup.GetComponent<T>();
		}

		protected virtual void Awake()
		{
		}

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				OnBackPressed();
			}
		}

		protected virtual void OnBackPressed()
		{
			Close();
		}

		protected virtual void Close()
		{
			Destroy(gameObject);
		}
	}
}
