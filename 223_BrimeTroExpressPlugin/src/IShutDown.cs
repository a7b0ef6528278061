/*
 * Contract for shutting something down and reporting whether that has happened.
 */
namespace BrimeTro.Express.Plugin
  {
	interface IShutDown
    {
		void Shutdown();
    bool Shutdowned { get;  }
    }
  }
