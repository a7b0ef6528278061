/*
 * Flags enum with one bit per person attribute, so several attributes combine into one mask with
 * bitwise OR and are tested with HasFlag or AND. The base type is long because the highest member,
 * Email, is bit 32 and lies beyond the int range.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces
{
    /// <summary>
    /// With Flags, ToString lists combinations, e.g. FirstName | LastName = 32 + 134217728 =
    /// 134217760, which prints as both names.
    /// </summary>
    [Flags]

	public enum PhysicalPersonField : long 
	{

		BirthCountry = 1,

		DraftDate = 2,

		BirthDate = 4,

		DeathDate = 8,

		House = 16,
	
		FirstName = 32,
            
		OldFirstName = 64,
			
		IndetifireNumber = 128,
			
		InvalidNote = 256,
			
		CategoryOfPhysicalPerson = 512,
			
		Flat = 1024,
			
		Building = 2048,

		Settlement = 4096,
			
		BirthSettlement = 8192,
			
		PassportNumber = 16384,
			
		Region = 32768,
			
		BirthRegion = 65536,
            
		MiddleName = 131072,
			
		OldMiddleName = 262144,
			
		PostIndex = 524288,
			
		Note = 1048576,
			
		District = 2097152,

		BirthDistrict = 4194304,
            
		Status = 8388608,
			
		Phone = 16777216,
            
		Street = 33554432,
			
		Site = 67108864,
			
		LastName = 134217728,
			
		OldLastName = 268435456,
		
		TerritorialSubdivisions = 536870912,

		FromAnotherCity = 1073741824,

		/// <summary>
		/// Gender is bit 31 (2147483648), which already exceeds int.MaxValue and needs the long
		/// base type.
		/// </summary>
		Gender = 2147483648,

		Email = 4294967296
	}
}
