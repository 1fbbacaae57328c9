namespace Assets.CommonB
{
	/// <summary>
	/// A profile of saved settings; Prefs hands them out and PrefStore keeps them in a file.
	/// </summary>
	public interface Pref
	{
		string GetString(string key, string def);
		void SetString(string key, string value);
		void Save();
	}
}
