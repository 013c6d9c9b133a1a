/*
 * Restores the state of active connections from stored exercise data when the container is given
 * its correlation ids. After the base container takes the id list, each id is looked up through
 * the range operations client. Stored raw result data becomes the current result data, is turned
 * into translated view data serialized as JSON, and data-changed events are fired. A stored
 * connection definition that is set and not "Suspended" recreates the connection, which is then
 * marked active.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults;
using Artemis.Common.DataModels.ViewModels;
using Framework.Json.SystemText;
using Hephaistos.ActiveConnection;
using Hephaistos.ActiveConnection.ActiveConnectionsContainer;
using Hephaistos.ActiveConnection.ActiveConnectionsContainer.Implementations;
using Hephaistos.Common.ResultData;
using Telvedor.Services.LanguagesAndTranslation;
using RangeOperations.Common.Models;
using NorroZa.Mqtt.Kanopus.KanopusClient;

namespace RangeOperations.Client;

public class ActiveConnectionContainerExerciseInitializedFromDB : ActiveConnectionsContainerKanopus
{
    /// <summary>
    /// Source of the stored exercise data and connection definition for each correlation id.
    /// </summary>
    private readonly IRangeOperationsClient _rangeOperationsClient;
    /// <summary>
    /// Passed to the result data when it builds the translated view data.
    /// </summary>
    private readonly ITranslationService _translationService;

    public ActiveConnectionContainerExerciseInitializedFromDB(
        IRangeOperationsClient rangeOperationsClient, 
        IKanopusNorroZaClient kanopusNorroZaClient, 
        ActiveConnectionFactory connectionFactory,
        ITranslationService translationService) 
        : base(kanopusNorroZaClient, connectionFactory)
    {
        _rangeOperationsClient = rangeOperationsClient;
        _translationService = translationService;
    }

    public override async Task SetCorrelationIdList(List<Guid> correlationIds, ActiveConnectionConnectParameters connectionParameters)
    {
        // Runs before the loop so the base container handles the ids before the loop reads and
        // writes _activeConnectionInformation entries for them.
        await base.SetCorrelationIdList(correlationIds, connectionParameters);

        foreach (var correlationId in correlationIds)
        {
            var exerciseDataWithActiveConnection = 
                await _rangeOperationsClient.GetExerciseDataAndActiveConnectionForAssignmentIdOrDefault(correlationId);

            // Ids with no stored data are skipped and left as the base call set them.
            if (exerciseDataWithActiveConnection is not null)
            {
                if (!string.IsNullOrEmpty(exerciseDataWithActiveConnection.ExerciseResultDataRaw))
                {
                    _activeConnectionInformation[correlationId].CurrentResultData = exerciseDataWithActiveConnection
                        .ExerciseResultDataRaw!;
                    var resultData = (ExerciseResultData?) ResultDataFactory.CreateResultDataFromString(exerciseDataWithActiveConnection.ExerciseResultDataRaw);
                    _activeConnectionInformation[correlationId].CurrentViewData = 
                        System.Text.Json.JsonSerializer.Serialize(resultData!.GetExerciseViewData(_translationService), SystemTextOptions.Options);
                    // Fires only after both the result data and the view data have been updated.
                    FireDataChangedEventsForCorrelationId(correlationId);
                }
                
                // A null, empty or "Suspended" definition leaves the connection uncreated, so a
                // suspended exercise keeps its restored results but does not reconnect.
                if (!string.IsNullOrEmpty(exerciseDataWithActiveConnection.ActiveConnectionDefinition) && exerciseDataWithActiveConnection.ActiveConnectionDefinition != "Suspended")
                {
                    CreateActiveConnectionForCorrelationId(correlationId, exerciseDataWithActiveConnection.ActiveConnectionDefinition!);
                    // The state is set to Active directly after creation, without waiting for
                    // any confirmation.
                    _activeConnectionInformation[correlationId].CurrentState = ConnectionState.Active;
                }
                
            }
        }
    }
}
