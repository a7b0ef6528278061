using System;
using System.Collections.Generic;
using Dravodor.InternetMail.Protocols.TCP.Node;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Authentication;
using Dravodor.InternetMail.Settings;
using Dravodor.InternetMail.Authentication;
using Dravodor.TemplateLibrary;

namespace Dravodor.InternetMail.POP3.Client.AutodetectSupplier
{
    /// <summary>
    /// Класс обратного вызова для автоопределения настроек подключения к POP3 серверу
    /// </summary>
    internal class Pop3ClientCallback : IPop3ClientCallback, ITcpNodeCallback<IPop3ClientSession>
	{
		/// <summary>
		/// Объект для отправки созданных запросов на сервер из обратного вызова
		/// </summary>
		public Pop3Client Pop3Client
		{
			get;
			set;
		}

        AsyncResult _AsyncResult;
		
		Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings _POP3Settings;
		Dravodor.InternetMail.Authentication.AuthenticationType[] _AuthenticationTypes;
		
		/// <summary>
		/// Типы авторизации, которые возможно использовать при подключении, согласованные клиентом и сервером
		/// </summary>
		Dravodor.InternetMail.Authentication.AuthenticationType[] _ServerClientAuthenticationTypes;

		/// <summary>
		/// Варианты логинов, по которым возможно пройти авторизацию
		/// </summary>
		string[] _Logins;
		
        /// <summary>
        /// Счетчик для выбора типа авторизации для данного сеанса
        /// </summary>
        int _AuthTryCounter = 0;
        
        /// <summary>
        /// Счетчик для выбора логина для данного сеанса
        /// </summary>
        int _LoginTryCounter = 0;

        /// <summary>
        /// Прогресс выполнения обнаружения параметров подключения
        /// </summary>
        int _Progress;
        
        /// <summary>
        /// Тип запроса для возвращения на сервер
        /// </summary>
        Pop3ClientRequestType _Request = Pop3ClientRequestType.Undefined;

        /// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="pop3ServerSettings">Настройки подключения</param>
        /// <param name="authenticationTypes">Варианты типов авторизации при подключении</param>
        /// <param name="logins">Варианты логинов для авторизации</param>
        /// <param name="asyncResult">Блок данных для индикации окончания процесса определения параметров подключения</param>
        /// <param name="progress">Прогресс определения в процентах</param>
        public Pop3ClientCallback(
            ExternalMailServerAccountSettings pop3ServerSettings, 
            AsyncResult asyncResult,
            AuthenticationType[] authenticationTypes, 
            string[] logins,
            int progress)
		{
            _AsyncResult = asyncResult;
            _POP3Settings = pop3ServerSettings;
			_AuthenticationTypes = authenticationTypes;
			_Logins = logins;
            _Progress = progress;
		}
		
#region IPop3ClientCallback implementation
		
		/// <summary>
		/// Обработка ошибки на сервере
		/// </summary>
		/// <param name="session">Сеанс, в котором произошла ошибка</param>
		/// <param name="state">Текущее состояния сеанса</param>
		/// <param name="text">Текст ошибки, если указан</param>
        public void OnError(IPop3ClientSession session, Pop3ClientState state, string text)
        {
            // Если ошибка возникла во время аутентификации, то возможно это ошибка неправильной авторизации 
            // и следует продолжить работу
            if (state == Pop3ClientState.InAuthenticating)
            {
                // Передаем управление пользователю на случай, если обнаружения настроек не удалось
                _AsyncResult.AsyncState = new Pop3AsyncState(null, false, true, _Progress);

                // Определяем новое сочетание логин-пароль-тип авторизации для новой попытки авторизации
                if (_AuthTryCounter < _ServerClientAuthenticationTypes.Length - 1)
                {
                    _AuthTryCounter++;
                    ((Dravodor.InternetMail.Protocols.NetworkSessionBase)session).BeginAuthentification();
                    session.SingleLineParser.Reset();
                    return;
                }
                else if (_LoginTryCounter < _Logins.Length - 1)
                {
                    _AuthTryCounter = 0;
                    _LoginTryCounter++;
                    ((Dravodor.InternetMail.Protocols.NetworkSessionBase)session).BeginAuthentification();
                    session.SingleLineParser.Reset();
                    return;
                }

                // Если сочетания логин-тип-пароль закончились, то заканчиваем автоопределение параметров подключения
            }
            ((Dravodor.InternetMail.Protocols.NetworkSessionBase)session).IsClosing = true;
        }

		/// <summary>
		/// Обработка события "Создан сеанс"
		/// </summary>
		/// <param name="session">Объект сеанса</param>
		/// <param name="hostname">Адрес сервера для подключения</param>
        public void OnCreateSession(IPop3ClientSession session, out string hostname)
        {
            hostname = ((MailServerAccountSettings)_POP3Settings).POP3.Address;
        }

		/// <summary>
		/// Настройка сервера для авторизации
		/// </summary>
		/// <param name="session"></param>
        public string GetUserLogin(IPop3ClientSession session)
        {
            if (_ServerClientAuthenticationTypes[_AuthTryCounter] == AuthenticationType.Anonymous)
                return string.Empty;
            else return _Logins[_LoginTryCounter];
        }

		/// <summary>
		/// Настройка сервера для авторизации
		/// </summary>
		/// <param name="session"></param>
        public string GetUserPassword(IPop3ClientSession session)
        {
            if (_ServerClientAuthenticationTypes[_AuthTryCounter] == AuthenticationType.Anonymous)
                return string.Empty;
            else return ((MailServerAccountSettings)_POP3Settings).POP3Password;
        }

        /// <summary>
        /// Настройка сервера для авторизации
        /// </summary>
        /// <param name="session"></param>
        public Dravodor.InternetMail.Authentication.AuthenticationType GetUserAuthenticationType(IPop3ClientSession session)
        {
            if (_ServerClientAuthenticationTypes == null)
                _CompareAuthTypes(session);
            AuthenticationType authenticationType = _ServerClientAuthenticationTypes[_AuthTryCounter];
            return authenticationType;
        }

		/// <summary>
		/// Обработка события "Запрос"
		/// </summary>
		/// <param name="session">Объект сеанса</param>
		/// <param name="request"></param>
        public void OnRequest(IPop3ClientSession session, out Pop3ClientRequest request)
        {
            if (_Request != Pop3ClientRequestType.Undefined)
            {
            }
            else
            {
                if (((Dravodor.InternetMail.Protocols.NetworkSessionBase)session).Authenticated)
                {
                    // Если авторизация прошла удачно,
                    // то установливаем настройки POP3 доступа в соответствии с настройками сервера
                    ((MailServerAccountSettings)_POP3Settings).POP3Login = _Logins[_LoginTryCounter];
                    ((MailServerAccountSettings)_POP3Settings).POP3.AuthenticationType = _ServerClientAuthenticationTypes[_AuthTryCounter];

                    // сообщаем о необходимости завершения поиска настроек с передачей настроек
                    _AsyncResult.AsyncState = new Pop3AsyncState(_POP3Settings, true, true, _Progress);
                }
                _Request = Pop3ClientRequestType.Quit;
            }
            Pop3ClientRequest newRequest = new Pop3ClientRequest(_Request);
            request = newRequest;
        }
		
		/// <summary>
		/// Обработка события "Получен список сообщений на сервере"
		/// </summary>
		/// <param name="session">Объект сеанса</param>
		/// <param name="messageSizes">Список размеров сообщений. Ключ - идентификатор, значение - размер в байтах</param>
        public void OnList(IPop3ClientSession session, IDictionary<int, int> messageSizes)
        {
        }
		
		/// <summary>
		/// Обработка события "Получена первая часть сообщения на сервере"
		/// </summary>
		/// <param name="session">Объект сеанса</param>
		/// <param name="segment">данные первой части сообщения</param>
        public void OnTop(IPop3ClientSession session, byte[] segment)
		{
		}

        /// <summary>
        /// Обработка события "Получена статистическая информация от сервера"
        /// </summary>
        /// <param name="session">Объект сеанса</param>
        /// <param name="messageTotalCount">Количество сообщений в ящике</param>
        /// <param name="messageTotalSize">Общий объем сообщений в ящике в байтах</param>
        public void OnStat(IPop3ClientSession session, int messageTotalCount, int messageTotalSize)
        {
        }
		
		/// <summary>
		/// Обработка события "Получен список идентификаторов сообщений на сервере"
		/// </summary>
		/// <param name="session">Объект сеанса</param>
		/// <param name="messageUIDs">Список идентификаторов сообщений. Ключ - уникальный индемтификатор, значение - уникальный идентификатор сервера</param>
        public void OnUidl(IPop3ClientSession session, IDictionary<int, string> messageUIDs)
        {
        }
		
		/// <summary>
		/// Обработка события "Получен сегмент сообщения"
		/// </summary>
		/// <param name="session">Объект сеанса</param>
		/// <param name="segment">данные сегмента сообщения</param>
		/// <param name="isLastSegment">значение, указывающее на то, что данный сегмент является последним в сообщении</param>
        public void OnRetrive(IPop3ClientSession session, byte[] segment, bool isLastSegment)
        {
        }
		
		/// <summary>
		/// Таймаут неактивности сеанса
		/// </summary>
        public TimeSpan SessionTimeout
        {
            get { return TimeSpan.FromSeconds(30); }
        }

        /// <summary>
		/// Обработка события "Началась авторизация сервера"
		/// </summary>
		/// <param name="session">Объект сеанса</param>
        public void OnOpenSession(IPop3ClientSession session)
        {
        }
		
		/// <summary>
		/// Обработка события "Закончилась авторизация сервера"
		/// </summary>
		/// <param name="session">Объект сеанса</param>
        public void OnCloseSession(IPop3ClientSession session)
        {
            if (this.Pop3Client != null)
                this.Pop3Client.Dispose();

            if (_AsyncResult != null)
                _AsyncResult.CallCallback();
        }

		// TLS/SSL support

        public void OnSslAuthenticate(IPop3ClientSession session, out X509CertificateCollection certificates, out SslProtocols enabledSslProtocols, out bool mutualAuthenticationRequired, out bool checkCertificateRevocation)
        {
            certificates = new X509CertificateCollection();
            enabledSslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
            mutualAuthenticationRequired = false;
            checkCertificateRevocation = true;
        }

        public bool OnSslValidateCertificate(IPop3ClientSession session, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public X509Certificate OnSslSelectCertificate(IPop3ClientSession session, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
        {
            return null;
        }

#endregion

		#region Implementation

        /// <summary>
		/// Выбор согласованных параметров сервера и клиента
		/// </summary>
		/// <param name="session"></param>
		void _CompareAuthTypes(IPop3ClientSession session)
		{
			List<AuthenticationType> serverAuthTypes =  new List<AuthenticationType>();
			if (session.GetOptionSupported(Pop3ClientOptions.CramMD5Authentication))
				serverAuthTypes.Add(Dravodor.InternetMail.Authentication.AuthenticationType.CramMD5);
			if (session.GetOptionSupported(Pop3ClientOptions.DigestMD5Authentication))
				serverAuthTypes.Add(Dravodor.InternetMail.Authentication.AuthenticationType.DIGEST_MD5);
			if (session.GetOptionSupported(Pop3ClientOptions.ApopAuthentication))
				serverAuthTypes.Add(Dravodor.InternetMail.Authentication.AuthenticationType.APOP);
			if (session.GetOptionSupported(Pop3ClientOptions.PlainTextAuthentication))
				serverAuthTypes.Add(Dravodor.InternetMail.Authentication.AuthenticationType.PLAIN);
			if (session.GetOptionSupported(Pop3ClientOptions.AnonymousAuthentication))
				serverAuthTypes.Add(Dravodor.InternetMail.Authentication.AuthenticationType.Anonymous);
			if (session.GetOptionSupported(Pop3ClientOptions.MicrosoftAuthentication))
				serverAuthTypes.Add(Dravodor.InternetMail.Authentication.AuthenticationType.AUTH_LOGIN);
			
			_ServerClientAuthenticationTypes = Sets.Intersect<AuthenticationType>(serverAuthTypes, _AuthenticationTypes).ToArray();
			if (_ServerClientAuthenticationTypes.Length == 0)
				OnError(session, Pop3ClientState.Undefined, "Нет совпадающих типов авторизации");
		}
	
		#endregion
    }
}
