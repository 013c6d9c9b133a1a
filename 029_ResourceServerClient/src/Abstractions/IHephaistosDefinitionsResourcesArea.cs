using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Olympus.ComponentLibrary.Common.Definitions.CompetitionEvents;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources;
using ResourceServer.Common.Models.Resources.Hephaistos;

namespace ResourceServer.Client.Abstractions
{
    public interface IHephaistosDefinitionsResourcesArea
    {
        Task<SingleItemResponse<string>> GetDefinition(Guid id);
        Task<SingleItemResponse<string>> GetDefinitionOrFallback(Guid id);
        /// <summary>
        /// Maps a numeric target ident to the Guid of its target definition.
        /// </summary>
        Task<SingleItemResponse<Guid>> GetTargetDefinitionIdByTargetIdent(int targetIdent);
        Task<SingleItemResponse<Guid>> GetTargetDefinitionIdByTargetIdentOrFallback(int targetIdent);
        Task<ExerciseTypesData> GetExerciseTypesInformation();
        Task<ExerciseDefinitionsContract> GetExercisesInformation();

        /// <summary>
        /// Activates the exercises specified in the request.
        /// </summary>
        /// <param name="request">The activate exercises request</param>
        Task ActivateExercises(ActivateExercisesRequest request);

        /// <summary>
        /// Returns a list of the information for the exercise package data on the ResourceServer
        /// </summary>
        Task<List<ExercisePackageData>> GetExercisePackageData();

        /// <summary>
        /// Returns a list of exercise definitions that matches the provided criteria
        /// </summary>
        /// <param name="request">The search criteria</param>
        Task<ExerciseDefinitionsContract> SearchExerciseDefinitions(SearchExercisesRequest request);

        /// <summary>
        /// Fetches the <see cref="CompetitionEventTypeDescriptor"/> of all CompetitionEventTypes that have been defined on the resource server
        /// </summary>
        Task<List<CompetitionEventTypeDescriptor>> GetCompetitionEventTypes();
       /// <summary>
       /// Fetches all <see cref="Definitions.CompetitionEvents.CompetitionEventDefinition"/> of all CompetitionEventTypes that have been defined on the resource server
       /// </summary>
        Task<List<KeyValuePair<Guid, string>>> GetCompetitionEventDefinitionsForClass(string className);
    }

}
