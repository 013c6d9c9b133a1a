/*
 * Defines the data operations the recorder relies on: competition lookups by event, GUID or
 * discipline, a test-shooter check and a duplicate-result check. It also covers saving a received
 * result with its shot count and total, and storing a shooter's assignment GUID.
 */
using ShootResultFsaDbSchemaEf.Models;
using StyxModels;
using System;
using System.Collections.Generic;
using FsaRecorderRepository.Models;

namespace FsaRecorderRepository
{
	public interface IFsaRepository
	{
		Competition GetCompetition(string eventId, Guid compGuid);
		List<Competition> GetCompetitionsOfDisz(string eventId, string discipline);
		List<Competition> GetCompetitionsWithGuid(string eventID);
		List<Competition> GetPaidCompetitions(string eventPhaseKey, int sbNummer, string discipline, out bool hasPaidComp);
		bool IsTestShooter(int shooterNumber6);
		bool ResultExists(string eventId, string resultGuid);
		bool SaveResult(string eventId, StyxResult resultData, string language, out string totalStr, out int numShots);
		void SaveShooterGuid(string eventId, int shooterNumber6, Guid guid);
	}
}
