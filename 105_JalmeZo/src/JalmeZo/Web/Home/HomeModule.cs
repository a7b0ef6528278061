/*
 * Overrides BaseModule properties to give the home module the fixed title "Home" and version
 * 1.0.0.0.
 */
using JalmeZo.Web.Modules;

using System;

namespace JalmeZo.Web.Home
{
	public class HomeModule : BaseModule
	{
		public override string Title
		{
			get
			{
				return "Home";
			}
		}

		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0, 0);
			}
		}
	}
}
