/*
 * Translates in both directions between organizer numbers and fixed GUID strings held in a
 * per-instance list. Each lookup scans the whole list and returns an empty string when nothing
 * matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace UtilitiesCore
{
    /// <summary>
    /// Each instance builds its own copy of the list when it is constructed.
    /// </summary>
    public class KsvGuid
    {
        /// <summary>
        /// For example, "1.01" returns the first stored GUID, and "1.27" returns an empty string
        /// because no entry has that value.
        /// </summary>
        public string GetGuid(string ksvSolvevikNr)
        {
            // SingleOrDefault throws if two entries share a value, and the shown values are all
            // distinct. Comparison is ordinal and case-sensitive, so "1.5" does not match "1.05".
            var o = GuidKsvList.SingleOrDefault(g => g.Value == ksvSolvevikNr);
            if (o != null)
                return o.Guid;

            // A miss returns an empty string, not null, so callers must test with
            // string.IsNullOrEmpty or compare to empty.
            return string.Empty;
        }

        public string GetKsvNr(string guid)
        {
            // Matching is exact: the GUID must be given in upper case with hyphens, as stored. A
            // lower-case or braced form returns an empty string.
            var o = GuidKsvList.SingleOrDefault(g => g.Guid == guid);
            if (o != null)
                return o.Value;

            return string.Empty;
        }

        /// <summary>
        /// Values use the "1.NN" form of KantonInfo.GetKantonSolvevikNr. "1.99" and "5" have no
        /// entry in Kantone; "5" matches the numbers GetKantonShort maps to "VSSV".
        /// </summary>
        private List<GuidAndValue> GuidKsvList = new List<GuidAndValue>()
        {
            new() { Value = "1.01", Guid = "1A387555-6091-441C-ACF2-3FA10F28DF22" },
            new() { Value = "1.02", Guid = "8802739F-FE30-45DD-8409-1450B3D97C6D" },
            new() { Value = "1.03", Guid = "70BCAF25-86B3-4406-8D0A-9AA1FB34D456" },
            new() { Value = "1.04", Guid = "BAFCFBDD-FCEA-4C7B-AFD8-326D22D4BA6E" },
            new() { Value = "1.05", Guid = "0FA2E927-FB05-4CD8-A194-89684353C0E9" },
            new() { Value = "1.06", Guid = "AA06DE09-92C6-432A-BE93-28C2BF011950" },
            new() { Value = "1.07", Guid = "D8A321C8-C550-4D2C-8D3C-012AB7864E7D" },
            new() { Value = "1.08", Guid = "B100E3AE-F793-4CDC-ABDA-5C65239F5745" },
            new() { Value = "1.09", Guid = "FBCCD42C-C0C1-46CA-9405-EA9E8207014E" },
            new() { Value = "1.10", Guid = "8CDB8113-94C6-4DDB-B557-B0F6CC62F3A0" },
            new() { Value = "1.11", Guid = "E62A8BF1-4E4B-4FDE-AB96-3726EF468213" },
            new() { Value = "1.12", Guid = "711B6115-715B-402C-A11C-40AB05E7386F" },
            new() { Value = "1.13", Guid = "7E63D11D-408A-4E43-B818-A200CB439156" },
            new() { Value = "1.14", Guid = "BFE47660-2E66-4FE9-A45A-4C2BCC4AC163" },
            new() { Value = "1.15", Guid = "A3F790D0-43C3-4830-9A65-A9B82E109FB8" },
            new() { Value = "1.16", Guid = "64DAC682-8277-42DE-B0F7-06EC430E9218" },
            new() { Value = "1.17", Guid = "7C208CB0-60E8-4CD7-94B7-8117EC1FD30B" },
            new() { Value = "1.18", Guid = "97B0D529-0BCD-4C89-943A-1B655C5ABD52" },
            new() { Value = "1.19", Guid = "D58555F9-ABB4-475A-AFB3-775170595C35" },
            new() { Value = "1.20", Guid = "9BBDF017-F490-4FD6-9B48-5FD8DF65A33E" },
            new() { Value = "1.21", Guid = "8894A953-6BE0-42DC-B048-42C56361B066" },
            new() { Value = "1.22", Guid = "84599B33-D7E2-4780-9F14-0FAAC7452832" },
            new() { Value = "1.23", Guid = "C849FCF4-6266-4727-AF6A-E09B4BD03B0C" },
            new() { Value = "1.24", Guid = "25568C99-D908-4D60-98C6-870EF2D0424D" },
            new() { Value = "1.25", Guid = "617CA1CE-26A3-41B5-B25F-13B2B418D264" },
            new() { Value = "1.26", Guid = "08FB926F-8339-4B16-B19A-72BF5FB95A2F" },
            new() { Value = "1.99", Guid = "74516FFD-64B4-4877-A846-B39CEA5027B3" },
            new() { Value = "5", Guid = "DE3F6728-2CFD-4442-9A51-4B3E26116526" },
        };
    }

    /// <summary>
    /// Pairs one stored GUID string with its number. Both properties are internal, so only this
    /// assembly reads them.
    /// </summary>
    internal class GuidAndValue
    {
        internal string Guid { get; set; }
        internal string Value { get; set; }
    }
}
