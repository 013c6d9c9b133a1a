/*
 * Plain data holder that the repository queries fill with a competition's name, discipline key,
 * exercise GUID and sighters flag.
 */
using System;

namespace FsaRecorderRepository.Models
{
	public class Competition
	{
		public Guid? Guid { get; set; }
		public string Name { get; set; }
		public string DisziplinKey { get; set; }
		public bool IsSighters { get; set; }
	
		public int NumBought { get; set; }
		public int NumFinished { get; set; }

		public Guid ExerciseGuid { get; set; }
		public Guid AssgGuid { get; set; }
	}
}
