namespace Dravodor.JalmeZo.ApplicationServer.UserSettings
{
	  using System;
	  using Ch.Elca.Iiop.Idl;

	  
	  /// <summary> HelperInterface: IUserSettings </summary>
	  public interface IUserSettings {  
	    /// <summary> Proxied method: UpdateUserSettings </summary>
	    Dravodor.JalmeZo.ApplicationServer.IO.StreamEx UpdateUserSettings(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode binaryStreamAccessMode); /// <summary> Proxied method: Remove </summary>
	    /// <summary>
	    /// SettingsIsExists reports whether settings are present.
	    /// </summary>
	    void Remove();
	    /// <summary> Proxied method: SettingsIsExists { get; } </summary>
	    bool SettingsIsExists { get; }
	  }


	  /// <summary> HelperInterface: IUserSettingsManager </summary>
	  public interface IUserSettingsManager {  
	    /// <summary> Proxied method: LoadSettings </summary>
	    void LoadSettings(); /// <summary> Proxied method: SaveSettings </summary>
	    void SaveSettings(); /// <summary> Proxied method: ResetSettings </summary>
	    void ResetSettings();
	    /// <summary> Proxied method: Settings { get; } </summary>
	    UserSettingsData Settings { get; }
	  }
	  
}

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture
{
	  public enum CultureSourceType {
	    /// <summary>
	    /// FromServer is 0 and is the default source.
	    /// </summary>
	    FromServer = 0,
	    CurrentSystemSettings = 1,
	    SetByUser = 2
	  }
}

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail
{
	  public enum BodyType {
	    /// <summary>
	    /// None is 0 and is the default body type.
	    /// </summary>
	    None = 0,
	    PlainText = 1,
	    Rtf = 2,
	    Html = 3
	  }
}

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.Route
{
	  [System.FlagsAttribute()]
	  public enum NotifyPointClosedType {
	    /// <summary>
	    /// Flags: All 3 = Agree 1 | NotAgree 2. None is 0, so test with &amp;, not HasFlag.
	    /// </summary>
	    None = 0,
	    Agree = 1,
	    NotAgree = 2,
	    All = 3
	  }
}

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient
{
	  public enum LiteModePositionEnum {
	    /// <summary>
	    /// None is 0 and is the default position.
	    /// </summary>
	    None = 0,
	    BeforeCard = 1,
	    AfterCard = 2
	  }
}
