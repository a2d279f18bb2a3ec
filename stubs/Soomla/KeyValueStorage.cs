// Stand-in for the Soomla SDK: string key-values kept with the store's saved state.
namespace Soomla
{
	public static class KeyValueStorage
	{
		/// <summary>
		/// Gives "" for a key that was never set.
		/// </summary>
		public static string GetValue(string key)
		{
			string value;
			return StoreStorage.Values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetValue(string key, string value)
		{
			StoreStorage.Values[key] = value ?? "";
			StoreStorage.Save();
		}
	}
}
