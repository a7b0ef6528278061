namespace Dravodor.JalmeZo
  {
  static class VersionAssemblyInfo
    {
	/// <summary>
	/// 7.2 (Release build 7.2.39.18039)
	/// </summary>
    public const string InformationalVersion = "7.2 (Release build 7.2.39.18039)";
    public const long BuildTimestamp = 133457184783330357;
    }
  }
