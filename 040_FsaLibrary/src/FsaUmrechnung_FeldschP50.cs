using System;

namespace FsaLibrary
{
	/// <summary>
	/// Field shooting: a P50 total on the P25 scale, so both distances can be ranked together.
	/// </summary>
	public static class FsaUmrechnung_FeldschP50
	{
		/// <summary>
		/// The federation's 50 m to 25 m table is not at hand. The known figures that stand in are
		/// the field-shooting limits of both distances: recognition card 58 (50 m) = 153 (25 m) and
		/// wreath badge 63 = 159; 0 stays 0. Between these points the total is interpolated
		/// linearly, above 63 the card-to-badge slope goes on up to the 25 m maximum of 180. The
		/// result is rounded to whole points. A total of 0 or less (-1 when none was sent) is
		/// returned as it is.
		/// </summary>
		public static decimal ConvertToP25(decimal total)
		{
			if (total <= 0m)
			{
				return total;
			}

			decimal p25;
			if (total <= 58m)
			{
				p25 = total * 153m / 58m;
			}
			else
			{
				p25 = Math.Min(180m, 153m + (total - 58m) * (159m - 153m) / (63m - 58m));
			}

			return Math.Round(p25, 0, MidpointRounding.AwayFromZero);
		}
	}
}
