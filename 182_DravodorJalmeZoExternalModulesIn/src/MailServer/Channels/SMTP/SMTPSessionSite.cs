using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.SMTP;
using System;
using Dravodor.InternetMail.SMTP.Server;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.SMTP
{
    /// <summary>
    /// Представляет реализацию <see cref="ISMTPSessionSite"/>.
    /// </summary>
	internal class SMTPSessionSite : ISMTPSessionSite, IAuthenticationSession, IDisposable
    {
		/// <summary>
		/// This session is owned by this instance and is disposed together with it.
		/// </summary>
		private ISession _Session;


        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="SMTPSessionSite"/>.
        /// </summary>
        /// <param name="session">
        /// Сессия клиент-сервер.
        /// </param>
		/// <param name="login">
		/// Логин.
		/// </param>
		public SMTPSessionSite(ISession session, string login)
		{
			_Session = session;
			Login = login;
		}
		public ISession UserSession 
		{ 
		    get 
		    { 
		        return _Session; 
		    } 
		}
		public string Login 
		{ 
		    get; 
		    protected set; 
		}
		
		
		/// <summary>
		/// Освобождение занятых ресурсов.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}
		
		
		/// <summary>
		/// Освобождение управляемых и неуправляемых ресурсов, занятых экземпляром класса.
		/// </summary>
		/// <param name="disposing">
		/// True, если требуется освобождение управляемых ресурсов определённых внутри класса, иначе - False.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// Only the managed session is released, and only on the explicit Dispose path.
			if (!disposing) return;
			
			// After disposal the field is set to null, so a second Dispose does nothing.
			// UserSession then returns null.
			if(_Session != null)
				((IDisposable)_Session).Dispose();
			_Session = null;
		}
    }
}
