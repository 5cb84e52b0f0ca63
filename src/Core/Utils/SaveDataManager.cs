/*
 * Every getter and setter goes through PrefsKey, which reads Instance, so the first save call
 * finds or creates the singleton and runs Init. Init fills the bucket map in CreateBuckets before
 * ProcessUpgradeData runs, so upgrade code resolves keys under their final buckets. All values are
 * stored as strings: bools as "True" or "False", ints as longs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Core.Utils
{
	/// <summary>
	/// Saved values, kept through PlayerPrefs. A key that a bucket registers is stored under that
	/// bucket's key, any other key under DEFAULT_BUCKET; a sub-key is added to the key's name.
	/// </summary>
	public class SaveDataManager : MonoSingleton<SaveDataManager>
	{
		private const string DEFAULT_BUCKET = "DEFAULT";

		private readonly Dictionary<string, BucketBase> m_keyBucketDict = new Dictionary<string, BucketBase>();

		public static T GetTypedInstance<T>() where T : SaveDataManager
		{
			return Instance as T;
		}

		protected override void Init()
		{
			CreateBuckets();
			ProcessUpgradeData();
		}

		protected virtual void CreateBuckets()
		{
		}

		/// <summary>
		/// Runs once the buckets are in place and the saved data can be read.
		/// </summary>
		protected virtual void ProcessUpgradeData()
		{
		}

		protected void AddBucket(BucketBase bucket, bool isCoreBucket)
		{
			bucket.AddKeys(m_keyBucketDict);
		}

		private static string PrefsKey(string key, string subKey)
		{
			BucketBase bucket;
			// The sub-key is appended with no separator: key "a" registered by a bucket whose key
			// is "B", with sub-key "s", gives "B/as"; an unregistered key "x" with no sub-key
			// gives "DEFAULT/x".
			string bucketKey = Instance.m_keyBucketDict.TryGetValue(key, out bucket) ? bucket.GetBucketKey() : DEFAULT_BUCKET;
			return bucketKey + "/" + key + subKey;
		}

		private static string Get(string key, string subKey)
		{
			// The null default lets callers tell a missing key from a stored value.
			return PlayerPrefs.GetString(PrefsKey(key, subKey), null);
		}

		private static void Set(string key, string subKey, string value)
		{
			PlayerPrefs.SetString(PrefsKey(key, subKey), value);
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, string.Empty) ?? defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, string.Empty, value);
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			return GetBool(key, string.Empty, defaultValue);
		}

		public static bool GetBool(string key, string subKey, bool defaultValue)
		{
			string value = Get(key, subKey);
			// A stored string that bool.Parse rejects throws instead of falling back to the
			// default.
			return value == null ? defaultValue : bool.Parse(value);
		}

		public static void SetBool(string key, bool value)
		{
			SetBool(key, string.Empty, value);
		}

		public static void SetBool(string key, string subKey, bool value)
		{
			Set(key, subKey, value.ToString());
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			// Ints share storage with longs, so SetInt and SetLong write the same string form.
			return (int)GetLong(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			SetLong(key, value);
		}

		public static long GetLong(string key, long defaultValue)
		{
			string value = Get(key, string.Empty);
			return value == null ? defaultValue : long.Parse(value);
		}

		public static void SetLong(string key, long value)
		{
			Set(key, string.Empty, value.ToString());
		}
	}
}
