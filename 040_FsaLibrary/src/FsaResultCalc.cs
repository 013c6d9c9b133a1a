namespace FsaLibrary
{
	/// <summary>
	/// Pass, recognition-card and wreath-badge rules of the obligatory programme (OP) and the field
	/// shooting (FS) for G300, P25 and P50. P50 limits are on the 50 m scale.
	/// The federation's award tables per age category and weapon are not at hand; where a figure
	/// is missing, the comment names the known figure that stands in. No published rule ties a
	/// limit to numAm or allFigureHits, or an award to numZeroesOp, so they change nothing here.
	/// </summary>
	public static class FsaResultCalc
	{
		// OP "bestanden", SR 512.311 Art. 27 Abs. 2: at least 42 points with the rifle (300 m) or
		// 120 points with the pistol (25 m), and at most 3 zeros.
		private const decimal OpPassG300 = 42m;
		private const decimal OpPassP25 = 120m;
		private const int OpMaxZeroes = 3;

		// OP recognition card G300: 66 points, 64 for veterans and young shooters (club programme
		// pages; one says "über 66", two say "ab 66" / "Kartenlimite 66", taken as at least 66).
		// The figures for senior veterans and for youths under 17 are not known: the 64 of
		// veterans and young shooters stands in.
		private const decimal OpCardG300 = 66m;
		private const decimal OpCardG300VeteranYoung = 64m;
		// OP recognition card P25 175 (of 200) and 50 m federal programme 70 (of 90), both for
		// active shooters; for the other categories these figures stand in.
		private const decimal OpCardP25 = 175m;
		private const decimal OpCardP50 = 70m;

		// FS recognition card / wreath badge for adults: G300 55 / 57 (of 72), P25 153 / 159
		// (of 180), P50 58 / 63. Juniors and veterans have lower limits whose figures are not
		// known: the adult figures stand in.
		private const decimal FsCardG300 = 55m;
		private const decimal FsKranzG300 = 57m;
		private const decimal FsCardP25 = 153m;
		private const decimal FsKranzP25 = 159m;
		private const decimal FsCardP50 = 58m;
		private const decimal FsKranzP50 = 63m;

		/// <summary>
		/// OP passed ("bestanden"). P50 has no pass rule, as the shooting duty is done only at 300 m
		/// or 25 m (SR 512.31 Art. 10), and the field shooting has none either: both give false.
		/// </summary>
		public static bool GetUebungErfuellt(string disz, string subType, int numAm, string ageCategoryId, decimal total, int numZeroesOp, bool allFigureHits)
		{
			if (subType != FsaConstants.SubtypeObliprg)
			{
				return false;
			}

			switch (disz)
			{
				case "G300":
					return total >= OpPassG300 && numZeroesOp <= OpMaxZeroes;
				case "P25":
					return total >= OpPassP25 && numZeroesOp <= OpMaxZeroes;
				default:
					return false;
			}
		}

		/// <summary>
		/// Recognition card (OP white, FS green).
		/// </summary>
		public static bool GetAnerkennungskarte(string disz, string subType, int numAm, string ageCategoryId, decimal total, int numZeroesOp, bool allFigureHits)
		{
			if (subType == FsaConstants.SubtypeObliprg)
			{
				switch (disz)
				{
					case "G300":
						return total >= (IsVeteranOrYoung(ageCategoryId) ? OpCardG300VeteranYoung : OpCardG300);
					case "P25":
						return total >= OpCardP25;
					case "P50":
						return total >= OpCardP50;
				}
			}
			else if (subType == FsaConstants.SubtypeFeldsch)
			{
				switch (disz)
				{
					case "G300":
						return total >= FsCardG300;
					case "P25":
						return total >= FsCardP25;
					case "P50":
						return total >= FsCardP50;
				}
			}

			return false;
		}

		/// <summary>
		/// Wreath badge; the field shooting only.
		/// </summary>
		public static bool GetFsKranzabzeichen(string disz, string subType, int numAm, string ageCategoryId, decimal total, int numZeroesOp, bool allFigureHits)
		{
			if (subType != FsaConstants.SubtypeFeldsch)
			{
				return false;
			}

			switch (disz)
			{
				case "G300":
					return total >= FsKranzG300;
				case "P25":
					return total >= FsKranzP25;
				case "P50":
					return total >= FsKranzP50;
				default:
					return false;
			}
		}

		/// <summary>
		/// Veterans (V), senior and honorary veterans (SV, EV), juniors (J, JJ), young-shooter
		/// courses (JSK1-6) and the U categories up to U21.
		/// </summary>
		private static bool IsVeteranOrYoung(string ageCategoryId)
		{
			string cat = ageCategoryId ?? string.Empty;
			if (cat == "V" || cat == "SV" || cat == "EV" || cat == "J" || cat == "JJ" || cat.StartsWith("JSK"))
			{
				return true;
			}
			return cat.Length > 1 && cat[0] == 'U' && int.TryParse(cat.Substring(1), out int age) && age <= 21;
		}
	}
}
