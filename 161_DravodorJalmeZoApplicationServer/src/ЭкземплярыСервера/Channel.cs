using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
  public class Channel
  {
    #region Private Atrributes
    /// <summary>
    /// Содержит название канала.
    /// </summary>
    private const String NAME = "name";
    /// <summary>
    /// Содержит номер сетевого порта канала.
    /// </summary>
    private const String PORT = "port";
    /// <summary>
    /// Содержит строку. Определяет IP-адрес, к которому привязана возможность получения заявок данным каналом.
    /// Может быть равно null.
    /// </summary>
    private const String BIND_TO = "bindTo";
    /// <summary>
    /// Содержит строку. Определяет наименование домена сервера, на котором размещён сервер.
    /// Может быть равно null.
    /// </summary>                        
    private const String MACHINE_NAME = "machineName";
    /// <summary>
    /// Содержит строку. Определяет полный путь к файлу с PFX-сертификатом, необходимым для работы SSL.
    /// Может быть равно null.
    /// </summary>
    private const String SSL_SERVER_CERTIFICATE_PATH = "SSLServerCertificatePath";
    /// <summary>
    /// Содержит строку. Определяет пароль PFX-сертификата.
    /// Может быть равно null.
    /// </summary>
    private const String SSL_SERVER_CERTIFICATE_PASSWORD = "SSLServerCertificatePassword";
    #endregion

    #region Public Atrributes

    /// <summary>
    /// Название канала.
    /// </summary>
    public string name;
    /// <summary>
    /// Сетевой порт канала.
    /// </summary>
    public int port;
    /// <summary>
    /// Строка. Определяет IP-адрес, к которому привязана возможность получения заявок данным каналом.
    /// Может быть равно null.
    /// </summary>
    public string bindTo;
    /// <summary>
    /// Строка. Определяет наименование домена сервера, на котором размещён сервер.
    /// Может быть равно null.
    /// </summary>
    public string machineName;
    /// <summary>
    /// Строка. Определяет полный путь к файлу с PFX-сертификатом, необходимым для работы SSL.
    /// Может быть равно null.
    /// </summary>
    public string SSLServerCertificatePath;
    /// <summary>
    /// Строка. Определяет пароль PFX-сертификата.
    /// Может быть равно null.
    /// </summary>
    public string SSLServerCertificatePassword;
    /// <summary>
    /// Булевский атрибут использования протокола "Security Socket Layer"
    /// </summary>
    public bool protection;
    public bool status;
    #endregion

    #region Constructors
    /// <summary>
    /// Конструктор c присвоением переменным сразу всех возможных значений. Обязательные параметры: name, port, protection. Остальные могут быть равны null.
    /// </summary>
    /// <param name="name">Название канала.</param>
    /// <param name="port">Сетевой порт канала.</param>
    /// <param name="bindTo">Строка. Определяет IP-адрес, к которому привязана возможность получения заявок данным каналом.</param>
    /// <param name="machineName">Строка. Определяет наименование домена сервера, на котором размещён сервер.</param>
    /// <param name="SSLServerCertificate">Строка. Определяет полный путь к файлу с PFX-сертификатом, необходимым для работы SSL.</param>
    /// <param name="SSLServerCertificatePassword">Строка. Определяет пароль PFX-сертификата.</param>
    /// <param name="protection">Булевский атрибут использования протокола "Security Socket Layer".</param>
    public Channel(string name, int port, string bindTo, string machineName, string SSLServerCertificate, string SSLServerCertificatePassword, bool protection)
    {
      // Values are stored as given; null is kept for the optional strings and is not replaced with
      // String.Empty.
      this.name = name;
      this.port = port;
      this.bindTo = bindTo;
      this.machineName = machineName;
      this.SSLServerCertificatePath = SSLServerCertificate;
      this.SSLServerCertificatePassword = SSLServerCertificatePassword;
      this.protection = protection;
    }

    /// <summary>
    /// Reads a channel from a config element. The name and port attributes are required: a missing
    /// one throws NullReferenceException, and a non-numeric port throws from int.Parse. Missing
    /// optional attributes become String.Empty, never null, unlike the other constructor.
    /// </summary>
    public Channel(XmlNode channel)
    {
      this.name = channel.Attributes[NAME].Value;
      this.port = int.Parse(channel.Attributes[PORT].Value);
      if (channel.Attributes[BIND_TO] != null)
        this.bindTo = channel.Attributes[BIND_TO].Value;
      else
        this.bindTo = String.Empty;
      if (channel.Attributes[MACHINE_NAME] != null)
        this.machineName = channel.Attributes[MACHINE_NAME].Value;
      else
        this.machineName = String.Empty;
      if (channel.Attributes[SSL_SERVER_CERTIFICATE_PATH] != null)
        this.SSLServerCertificatePath = channel.Attributes[SSL_SERVER_CERTIFICATE_PATH].Value;
      else
        this.SSLServerCertificatePath = String.Empty;
      if (channel.Attributes[SSL_SERVER_CERTIFICATE_PASSWORD] != null)
        this.SSLServerCertificatePassword = channel.Attributes[SSL_SERVER_CERTIFICATE_PASSWORD].Value;
      else
        this.SSLServerCertificatePassword = String.Empty;
      // Protection depends only on whether both SSL attributes are present, not on their values.
      // An element with both attributes set to empty text still counts as protected.
      if ((channel.Attributes[SSL_SERVER_CERTIFICATE_PATH] != null) && (channel.Attributes[SSL_SERVER_CERTIFICATE_PASSWORD] != null))
        this.protection = true;
      else
        this.protection = false;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Builds the copy through the full constructor. Strings are immutable, so sharing them keeps
    /// the copy independent of the original.
    /// </summary>
    public Channel Clone()
    {
      Channel Clon = new Channel(
        this.name,
        this.port,
        this.bindTo,
        this.machineName,
        this.SSLServerCertificatePath,
        this.SSLServerCertificatePassword,
        this.protection
        );
      return Clon;
    }

    /// <summary>
    /// Returns a new list of cloned channels, so edits to the copy leave src untouched. A null src
    /// or a null element throws.
    /// </summary>
    public static List<Channel> Clone(List<Channel> src)
    {
      List<Channel> list = new List<Channel>();
      for (int i = 0; i < src.Count(); i++)
      {
        list.Add(src[i].Clone());
      }
      return list;
    }

    #endregion
  }
}
