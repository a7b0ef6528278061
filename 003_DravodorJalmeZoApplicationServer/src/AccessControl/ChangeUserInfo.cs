/*
 * Flags picking which user fields an update touches; All (0xffff) covers every defined bit.
 */
using System;
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{	
	[Flags]
	public enum ChangeUserInfo
	{
		Login=1,
		FullName=2,
		Description=4,
		AccountOptions=8,

		All=0xffff
	}	
}
