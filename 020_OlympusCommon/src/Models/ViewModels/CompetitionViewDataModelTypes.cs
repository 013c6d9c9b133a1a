/*
 * Defines the model type identifiers that tag view data, split into start list, single-stage rank
 * list and multi-stage rank list kinds. Each value is the artefact path prefixed with ModelType
 * and, for rank lists, the stage kind, for example ModelType.RankList.SingleStage.Team. Only the
 * single-stage group has a TeamDuelMatchup value.
 */
namespace Olympus.Common.Models.ViewModels
{
    public static class CompetitionViewDataModelTypes
    {
        public static class StartList
        {
            public const string Individual = "ModelType.StartList.Individual";
        }

        public static class RankList
        {
            public class SingleStage
            {
                public const string Individual = "ModelType.RankList.SingleStage.Individual";

                public const string Team = "ModelType.RankList.SingleStage.Team";

                public const string TeamDuelMatchup = "ModelType.RankList.SingleStage.TeamDuelMatchup";

                public const string TeamRundenWettkampf = "ModelType.RankList.SingleStage.TeamRundenWettkampf";
            }

            public class MultiStage
            {
                public const string Individual = "ModelType.RankList.MultiStage.Individual";

                public const string Team = "ModelType.RankList.MultiStage.Team";

                public const string TeamRundenWettkampf = "ModelType.RankList.MultiStage.TeamRundenWettkampf";
            }
        }
    }
}
