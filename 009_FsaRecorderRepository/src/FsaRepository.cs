/*
 * Reads competitions and shooter flags from an Entity Framework context and writes received
 * shooting results into it. The query methods project tb_Competition rows into the Competition
 * model, and mark a row as sighters when its type label is "probe". SaveResult rejects a result
 * whose Id is already stored as a Sequenz for the event, then resolves the shooter from the member
 * id. For each matching practice it then adds one tb_Result, its ammunition accounting rows, one
 * tb_Shot per competition shot and print-queue entries. The methods share the one injected
 * context, so its tracked entities and pending changes carry across calls.
 */
using FsaLibrary;
using Microsoft.EntityFrameworkCore;
using ShootResultFsaDbSchemaEf.Models;
using StyxModels;
using System;
using System.Collections.Generic;
using System.Linq;
using FsaRecorderRepository.Models;

namespace FsaRecorderRepository
{
	public class FsaRepository : IFsaRepository
	{
        /// <summary>
        /// The single context behind the queries and saves; rows added by SaveResult stay pending
        /// in it until SaveChanges runs.
        /// </summary>
        private readonly shootResultsFsaContext _dbContext;

        public FsaRepository(shootResultsFsaContext dbContext)
        {
	        _dbContext = dbContext;
        }

        /// <summary>
        /// Returns the event's competition whose exercise GUID matches, or null if there is none;
        /// more than one match makes SingleOrDefault throw. DisziplinKey is left unset here, unlike
        /// in the list queries.
        /// </summary>
        public Competition GetCompetition(string eventId, Guid compGuid)
        {
            List<Competition> comps = _dbContext.tb_Competition
                .Where(c => c.EventID == eventId)
                .Where(c => c.BravorioExercise == compGuid)
                .Select(c => new Competition
                {
                    Name = c.Name,
                    Guid = c.BravorioExercise,
                    IsSighters = c.CompetitionTyp.Bezeichnung == "probe",
                }).ToList();

            return comps.SingleOrDefault();
        }


        /// <summary>
        /// Lists the event's competitions of one discipline; an unknown discipline gives an empty
        /// list, not null.
        /// </summary>
        public List<Competition> GetCompetitionsOfDisz(string eventId, string discipline)
        {
            List<Competition> comps = _dbContext.tb_Competition
                .Where(c => c.EventID == eventId)
                .Where(c => c.DisziplinID == discipline)
                .Select(c => new Competition
                {
                    Name = c.Name,
                    DisziplinKey = c.DisziplinID,
                    Guid = c.BravorioExercise,
                    IsSighters = c.CompetitionTyp.Bezeichnung == "probe"
                }).ToList();

            return comps;
		}


        /// <summary>
        /// Lists the event's competitions that carry an exercise GUID and leaves out rows where
        /// BravorioExercise is null.
        /// </summary>
        public List<Competition> GetCompetitionsWithGuid(string eventId)
        {
	        var comps = _dbContext.tb_Competition
                .Where(c => c.EventID == eventId)
                .Where(c => c.BravorioExercise != null)
                .Select(c => new Competition
                {
                    Name = c.Name,
                    DisziplinKey = c.DisziplinID,
                    Guid = c.BravorioExercise,
                    IsSighters = c.CompetitionTyp.Bezeichnung == "probe",
                }).ToList();
            return comps;
        }

        public List<Competition> GetPaidCompetitions(string eventPhaseKey, 
          int sbNummer, string disz, out bool hasPaidComp)
        {
            hasPaidComp = false;
            List<Competition> comps = new List<Competition>();
            return comps;
		}

        /// <summary>
        /// True when any shooter-discipline row with this number is flagged IsTest; the query has
        /// no event filter, so a test row from any event counts.
        /// </summary>
        public bool IsTestShooter(int shooterNumber6)
        {
            return _dbContext.tb_Shooter_Disziplin.Any(sd => sd.ShooterNumber6 == shooterNumber6 && sd.IsTest);
        }

        /// <summary>
        /// Same lookup as the duplicate check in SaveResult: a result counts as present when its
        /// GUID is stored as Sequenz on a result of one of this event's competitions.
        /// </summary>
        public bool ResultExists(string eventId, string resultGuid)
        {
	        var result = _dbContext.tb_Result
                .Where(r => r.Competition.EventID == eventId)
                .Where(r => r.Sequenz == resultGuid)
                .FirstOrDefault();

	        return result != null;
        }

        /// <summary>
        /// Returns false and writes nothing when the result is already stored or the shooter is
        /// unknown; otherwise it returns true, even if every practice was skipped. numShots sums
        /// the competition shots over all saved practices, and totalStr holds the rounded total of
        /// the last practice that had totals.
        /// </summary>
        public bool SaveResult(string eventId, StyxResult resultData, string language, out string totalStr, out int numShots)
        {
            totalStr = string.Empty;
            numShots = 0;

            var shootingRanges = _dbContext.tb_ShootingRange
                .Where(sr => sr.EventID == eventId).ToList();

            // Ergebnis wird manchmal doppelt gesendet!
            var resultAlreadyExists = _dbContext.tb_Result.Where(r => r.Competition.EventID == eventId)
                .Where(r => r.Sequenz == resultData.Id)
                .FirstOrDefault() != null;

            if (resultAlreadyExists)
            {
                return false;
            }

            // Fixed position reference written to StellungID of every result saved here.
            const int shootPosRefId = 5;

            // Loaded once with Wertung and CompetitionTyp included, so the per-practice lookups
            // and the CompetitionTyp.Bezeichnung checks run in memory.
            var comps = _dbContext.tb_Competition
                .Where(c => c.EventID == eventId)
                .Include(c => c.Wertung)
                .Include(c => c.CompetitionTyp)
                .ToList();

	        // MemberId must be numeric text, because Convert.ToInt32 throws on other text. The
	        // number serves as the six-digit shooter number; for example 51234 splits below into
	        // prefix 5 and four-digit part 1234.
	        int adressNummer = Convert.ToInt32(resultData.UserSessionInformation.UserData.MemberId);
	        // Exactly one shooter-discipline row per event and number is expected; SingleOrDefault
	        // throws if there are several.
	        var shooterDisziplin = _dbContext.tb_Shooter_Disziplin
		        .Include(sd => sd.Shooter)
		        .Where(sd => sd.Shooter.EventID == eventId)
		        .Where(sd => sd.ShooterNumber6 == adressNummer)
		        .SingleOrDefault();
	        if (shooterDisziplin == null)
	        {
		        return false;
	        }

	        bool bTestSchuetze = shooterDisziplin.IsTest;

            // foreach achtet auf Reihenfolge, in der die Disziplinen gesendet wurden, mit Linq kann Reihenfolge verändert werden
            foreach (var styxPractice in resultData.Practices)
            {
                // The competition is matched by comparing the GUID's string form with the result's
                // ComponentDefinitionId, so the id must use the same textual format. With no
                // match, this practice is skipped and nothing is written for it.
                var dbComp = comps.SingleOrDefault(c => c.BravorioExercise.ToString() == resultData.ComponentDefinitionId);
			    
				if (dbComp == null)
				{
					continue;
				}

                // A sighters-type competition with no competition shots is skipped, so no result,
                // ammo or print rows are made for it.
                bool bHasEstimateComp = dbComp.CompetitionTyp.Bezeichnung == "probe" && resultData.NrOfCompetitionShots == 0;
                if (bHasEstimateComp)
                {
                    continue;
                }
			    
                // The value -1 marks a missing total. It is saved as Total when Totals is empty,
                // and totalStr then keeps its earlier value.
                Decimal total = -1.0m;
		        if (resultData.Totals.Any())
		        {
			        total = Convert.ToDecimal(resultData.Totals[0]);
			        // Format "0" rounds to a whole number; for example 94.6 becomes "95".
			        totalStr = total.ToString("0");
		        }

	            // Any type label other than "feldschiessen" is handled as the Obliprg subtype.
	            string subType = dbComp.CompetitionTyp.Bezeichnung == "feldschiessen"
		            ? FsaConstants.SubtypeFeldsch 
		            : FsaConstants.SubtypeObliprg;
                string disz = dbComp.DisziplinID;
                // Integer division keeps the leading digits: 51234 gives 5 and so numAm 1, 31234
                // gives 3 and so 2, and 121234 gives 12 and so 0.
                int ageCategory = adressNummer / 10000;

	            int numAm = 0;
	            if (ageCategory == 2 || ageCategory == 5)
	            {
                    numAm = 1;
                }
	            else if (ageCategory == 3 || ageCategory == 6)
	            {
		            numAm = 2;
	            }

                int numZeroesOp = 0;
                int numHitsOp = 0;
                bool bAllAreFigureHits = false;

                // Stays null except for P50, where it holds the unconverted total.
                decimal? total50m = null;

                // Shots are split by FireKind. Sighters feed only the ammo accounting, while the
                // rest feed the counts, the total checks and the tb_Shot rows.
                var shotsSighters = styxPractice.Groups.SelectMany(g => g.Shots).Where(s => s.FireKind == "Sighters").ToList();
                var shots = styxPractice.Groups.SelectMany(g => g.Shots).Where(s => s.FireKind != "Sighters").ToList();

                if (subType == FsaConstants.SubtypeObliprg)
                {
                    // Competition shots without a ScoreObject count neither as zero nor as hit,
                    // as the shot loop below also checks the length.
                    numZeroesOp = shots.Count(s => s.ScoreObjects.Length > 0 && s.ScoreObjects[0].Value == 0);
			        numHitsOp = shots.Count(s => s.ScoreObjects.Length > 0 && s.ScoreObjects[0].Value > 0);
                }
                else if (subType == FsaConstants.SubtypeFeldsch)
                {
	                if (disz == "P50")
	                {
		                // The original P50 total is kept for the card and wreath checks and for
		                // TotalOrigFsP50, while total is replaced by the converted value that is
		                // saved and reported.
		                total50m = total;
                        total = FsaUmrechnung_FeldschP50.ConvertToP25(total);
		                totalStr = total.ToString("0");
	                }
	                else if (disz == "G300")
	                {
		                // All is true for an empty list, so a G300 practice with no competition
		                // shots counts as all figure hits.
		                bAllAreFigureHits = shots.All(s => s.ScoreObjects.Length > 0 && s.ScoreObjects[0].Value >= 3);
	                }
	            }

                // These three checks use the total as it stands at this point, which for P50 is
                // the converted one.
                bool bUebungErfuellt = FsaResultCalc.GetUebungErfuellt(
	                disz, subType, numAm, shooterDisziplin.AgeCategoryID, total, numZeroesOp, bAllAreFigureHits);

				bool bAnerkennungskarte = FsaResultCalc.GetAnerkennungskarte(
								disz, subType, numAm, shooterDisziplin.AgeCategoryID, total, numZeroesOp, bAllAreFigureHits);

                bool bKranzabzeichen = FsaResultCalc.GetFsKranzabzeichen(
	                disz, subType, numAm, shooterDisziplin.AgeCategoryID, total, numZeroesOp, bAllAreFigureHits);

                // Only for P50: the card and wreath flags are recomputed with the unconverted
                // total, while bUebungErfuellt keeps the result from the converted one.
                if (total50m != null)
                {
	                bAnerkennungskarte = FsaResultCalc.GetAnerkennungskarte(disz, subType, numAm, 
		                shooterDisziplin.AgeCategoryID, total50m.Value, numZeroesOp, bAllAreFigureHits);
							  
	                bKranzabzeichen = FsaResultCalc.GetFsKranzabzeichen(disz, subType, numAm, 
		                shooterDisziplin.AgeCategoryID, total50m.Value, numZeroesOp, bAllAreFigureHits);
                }

				// Single throws unless the event has exactly one shooting range for this
				// discipline.
				var sr = shootingRanges.Single(sr => sr.DisziplinID == dbComp.DisziplinID);

                tb_Result r = new tb_Result
                {
                    CompetitionID = dbComp.ID,
                    ShootingRangeID = sr.ID,
                    Shooter = shooterDisziplin.Shooter,
                    SportgeraetKey = shooterDisziplin.SportgeraetKey,
                    StellungID = shootPosRefId,
                    Scheibe = resultData.FiringPoint,
                    Sequenz = resultData.Id, // Guid, Unique!
                    Total = total,
                    HasAnerkKarte = bAnerkennungskarte,
                    Status = 0,
                    IsTest = bTestSchuetze,
                    RangeurStartZeit = null,
                    AnerkKartePrintDate = null,
                    sync_timestamp = null,
                    sync = null,
                    er_date = resultData.ExerciseStart, 
		            er_user = "FsaDataRecStyx",
                    mut_date = null,
                    mut_user = null
                };
                // The subtype fields are set after Add; the context still saves them because the
                // entity is tracked.
                _dbContext.tb_Result.Add(r);

                if (subType == FsaConstants.SubtypeObliprg)
                {
                    r.NichtBestandenOP = !bUebungErfuellt;
                    r.NumHitsOP = numHitsOp;
                    r.NumZeroesOP = numZeroesOp;
                }
                else if (subType == FsaConstants.SubtypeFeldsch)
                {
                    r.TotalOrigFsP50 = total50m;
                    r.AllAreFigureHitsFS = bAllAreFigureHits;
                    r.HasKranzFS = bKranzabzeichen;
                }

		        // Obliprg books two rows, one for the sighter shots and one for the competition
		        // shots; Feldsch books only the competition shots.
		        if (subType == FsaConstants.SubtypeObliprg)
		        {
			        tb_AmmoAccounting amAcc = new tb_AmmoAccounting
			        {
				        ShooterID = shooterDisziplin.ShooterID,
				        ShooterNr6 = adressNummer,
				        ShooterNr4 = adressNummer % 10000,
				        FsaNumber2 = adressNummer / 10000,
				        EventID = eventId,
				        AmmoKey = null,
				        NumGiven = shotsSighters.Count(),
				        Income = 0.0m,
				        AccountType = FsaConstants.AmmoAcc_OP_PROBE_RET,
				        CreateTime = DateTime.Now,
						CreateUser = "FsaDataRecStyx",
						IsTest = bTestSchuetze
			        };
			        _dbContext.tb_AmmoAccounting.Add(amAcc);

			        tb_AmmoAccounting amAccSticha = new tb_AmmoAccounting
			        {
				        ShooterID = shooterDisziplin.ShooterID,
				        ShooterNr6 = adressNummer,
				        ShooterNr4 = adressNummer % 10000,
				        FsaNumber2 = adressNummer / 10000,
				        EventID = eventId,
				        AmmoKey = null,
				        NumGiven = shots.Count(),
				        Income = 0.0m,
                        AccountType = FsaConstants.AmmoAcc_OP_STICH_RET,
                        CreateTime = DateTime.Now,
						CreateUser = "FsaDataRecStyx",
						IsTest = bTestSchuetze
					};
			        _dbContext.tb_AmmoAccounting.Add(amAccSticha);
                } 
                else if (subType == FsaConstants.SubtypeFeldsch)
                {
			        tb_AmmoAccounting amAccSticha = new tb_AmmoAccounting
			        {
				        ShooterID = shooterDisziplin.ShooterID,
				        ShooterNr6 = adressNummer,
				        ShooterNr4 = adressNummer % 10000,
				        FsaNumber2 = adressNummer / 10000,
				        EventID = eventId,
				        AmmoKey = null,
				        NumGiven = shots.Count(),
				        Income = 0.0m,
				        AccountType = FsaConstants.AmmoAcc_FS_STICH_RET,
				        CreateTime = DateTime.Now,
				        CreateUser = "FsaDataRecStyx",
				        IsTest = bTestSchuetze
				    };
                    _dbContext.tb_AmmoAccounting.Add(amAccSticha);
                }
                
                // Einzelschüsse
                foreach (var styxGroup in styxPractice.Groups)
                {
                    foreach (var styxShot in styxGroup.Shots)
                    {
                        if (styxShot.FireKind == "Sighters")
                        {
                            // keine Sighters in die DB, bei allen Disziplinen
                            continue;
                        }

                        // Counts only competition shots, across all practices of the call.
                        numShots++;

                        // The value -1 stands for a shot with no score object, and Secondary stays
                        // null unless a second score exists.
                        decimal primary = -1.0m;
                        decimal? secondary = null;

                        if (styxShot.ScoreObjects.Length > 0)
                        {
							primary = Convert.ToDecimal(styxShot.ScoreObjects[0].Value);
	                    }

                        // Zusätzliche (Teiler-)Ringe
                        if (styxShot.ScoreObjects.Length > 1)
                        {
	                        secondary = Convert.ToDecimal(styxShot.ScoreObjects[1].Value);
                        }

                        // Coordinates are stored in millimetres, so 0.0123 m becomes 12.3, and
                        // missed shots get null X and Y. IsSighter is always false here because
                        // sighters were skipped above.
                        tb_Shot s = new tb_Shot
                        {
                            Resultat = r,
	                        Nummer = styxShot.ShotNumber,
	                        TimeStamp = styxShot.TimeStamp,
                            Primary = primary,
                            Secondary = secondary, 
                            X = styxShot.Miss ? null : (double)(styxShot.XCoordinateInM * 1000),
                            Y = styxShot.Miss ? null : (double)(styxShot.YCoordinateInM * 1000),
                            IsInnerten = styxShot.InnerTen,
                            er_date = DateTime.Now,
							er_user = "FsaDataRecStyx",
							IsSighter = styxShot.FireKind == "Sighters"
                        };
                        _dbContext.tb_Shot.Add(s);
                        // Saving after each shot writes the tb_Result and ammo rows together with
                        // the first shot. A practice without competition shots is written only by
                        // the final SaveChanges.
                        _dbContext.SaveChanges();
                    }
                }

				// Anerkennungskarte: Druckerwarteschlange
				if (bAnerkennungskarte)
				{
					// The card product depends on the subtype: Feldsch gets the Fs card, and any
					// other subtype gets the Op card.
					if (subType == FsaConstants.SubtypeFeldsch)
					{
						tb_PrintQueue pq = new tb_PrintQueue
						{
							EventID = eventId,
							DisziplinID = shooterDisziplin.DisziplinID,
							ShooterID = shooterDisziplin.ShooterID,
							CompetitionID = dbComp.ID,
							Product = "Karte_AnerkennungFs",
							IsPrinted = false,
							ErfDate = DateTime.Now,
							ErfUser = "FsaDataRecStyx"
						};
						_dbContext.tb_PrintQueue.Add(pq);
					}
					else
					{
						tb_PrintQueue pq = new tb_PrintQueue
						{
							EventID = eventId,
							DisziplinID = shooterDisziplin.DisziplinID,
							ShooterID = shooterDisziplin.ShooterID,
							CompetitionID = dbComp.ID,
							Product = "Karte_AnerkennungOp",
							IsPrinted = false,
							ErfDate = DateTime.Now,
							ErfUser = "FsaDataRecStyx"
						};
						_dbContext.tb_PrintQueue.Add(pq);
					}
				}

                // Etikette-Leistungsausweis: Druckerwarteschlange
				tb_PrintQueue pq2 = new tb_PrintQueue
				{
					EventID = eventId,
					DisziplinID = shooterDisziplin.DisziplinID,
					ShooterID = shooterDisziplin.ShooterID,
					CompetitionID = dbComp.ID,
					Product = "Etikette_LeistAusweis",
					IsPrinted = false,
					ErfDate = DateTime.Now,
					ErfUser = "FsaDataRecStyx"
				};
				// Queued for every saved practice, whether or not a card was earned.
				_dbContext.tb_PrintQueue.Add(pq2);
			}

            // Commits the print-queue rows and anything else still pending; it also runs when
            // every practice was skipped.
            _dbContext.SaveChanges();
            return true;
        }

		/// <summary>
		/// Stores the GUID on the shooter's discipline row for this event. An unknown number
		/// changes nothing and reports nothing, and several matching rows make SingleOrDefault
		/// throw.
		/// </summary>
		public void SaveShooterGuid(string eventId, int shooterNumber6, Guid guid)
        {
            var shooterDisz = _dbContext.tb_Shooter_Disziplin
                .Where(sd => sd.EventID == eventId)
                .Where(sd => sd.ShooterNumber6 == shooterNumber6).SingleOrDefault();
            if (shooterDisz != null)
            {
                shooterDisz.FlexAssgGuid = guid;
                _dbContext.SaveChanges();
            }
        }
    }
}
