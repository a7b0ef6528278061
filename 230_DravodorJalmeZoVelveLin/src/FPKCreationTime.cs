using System;
using System.IO;

namespace Dravodor.JalmeZo.VelveLin {	
	internal class FPKCreationTime {

		public const int FPK_MINUTES_CONSIDER_OLD=5; //If time from creation is less then this, this file is new fpk.
		
		/// <summary>
		/// Check if file is new, or it is old, and is corrupt.
		/// </summary>
		/// <param name="fpkFilePath">file to check</param>
		/// <returns>true, if file is old</returns>
		public static Boolean FPKIsOld(String fpkFilePath) {
			try {
				FileInfo fi=new FileInfo(fpkFilePath);
				if((DateTime.Now-fi.CreationTime).TotalMinutes<FPK_MINUTES_CONSIDER_OLD) return false;
				//We didn't touched this file after 5 minutes, so pass it to the final processing.
				return true;
			}catch(Exception) {
				return false;
			} 
		}
	}
}
