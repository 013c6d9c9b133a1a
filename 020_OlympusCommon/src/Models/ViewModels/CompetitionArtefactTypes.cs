/*
 * Defines the artefact type identifiers for start lists and rank lists, and maps each one to a
 * translation key and to a data link topic. Both mappers switch over the same five constants, so a
 * constant added to StartList or RankList needs a case in each switch, or both methods return an
 * empty string for it.
 */
namespace Olympus.Common.Models.ViewModels
{
    public static class CompetitionArtefactTypes
    {
        /// <summary>
        /// Returns the i18n key for a known artefact type. Any other value, null included, falls
        /// through to default and yields an empty string. For example, RankList.TeamDuelMatchup
        /// gives the key ending in Team.DuelMatchup.
        /// </summary>
        public static string GetTranslationKey(string type)
        {
            string translationKey = string.Empty;
            switch (type)
            {
                case CompetitionArtefactTypes.StartList.Individual:
                    translationKey = "i18n.Competitions.CompetitionEvents.StartList.Individual";
                    break;

                case CompetitionArtefactTypes.RankList.Individual:
                    translationKey = "i18n.Competitions.CompetitionEvents.RankList.Individual";
                    break;

                case CompetitionArtefactTypes.RankList.Team:
                    translationKey = "i18n.Competitions.CompetitionEvents.RankList.Team";
                    break;

                case CompetitionArtefactTypes.RankList.TeamRundenWettkampf:
                    translationKey = "i18n.Competitions.CompetitionEvents.RankList.Team.RundenWettkampf";
                    break;

                case CompetitionArtefactTypes.RankList.TeamDuelMatchup:
                    translationKey = "i18n.Competitions.CompetitionEvents.RankList.Team.DuelMatchup";
                    break;

                default:
                    break;
            }
            return translationKey;
        }

        /// <summary>
        /// Returns the lowercase topic name for a known artefact type; for example, RankList.Team
        /// gives teamranklist. Unknown or null input yields an empty string.
        /// </summary>
        public static string GetDataLinkTopic(string type)
        {
            string dataLinkTopic = string.Empty;
            switch (type)
            {
                case CompetitionArtefactTypes.StartList.Individual:
                    dataLinkTopic = "startlist";
                    break;

                case CompetitionArtefactTypes.RankList.Individual:
                    dataLinkTopic = "ranklist";
                    break;

                case CompetitionArtefactTypes.RankList.Team:
                    dataLinkTopic = "teamranklist";
                    break;

                case CompetitionArtefactTypes.RankList.TeamRundenWettkampf:
                    dataLinkTopic = "teamranklistrundenwettkampf";
                    break;

                case CompetitionArtefactTypes.RankList.TeamDuelMatchup:
                    dataLinkTopic = "teamranklistduelmatchup";
                    break;

                default:
                    break;
            }
            return dataLinkTopic;
        }

        /// <summary>
        /// Only one start list kind exists, and its value is the literal the switches above match.
        /// </summary>
        public static class StartList
        {
            public const string Individual = "StartList.Individual";
        }

        public static class RankList
        {
            public const string Individual = "RankList.Individual";

            public const string Team = "RankList.Team";

            public const string TeamDuelMatchup = "RankList.TeamDuelMatchup";

            public const string TeamRundenWettkampf = "RankList.TeamRundenWettkampf";
        }
    }
}
