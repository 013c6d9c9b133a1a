// Stands in for the state the range operations service keeps: the user session of each lane, the
// exercises with their result data and active connection, the active exercise collections, the
// exercise result of each lane and the key exercise results are signed with. It holds only what it
// was sent or loaded.

using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Artemis.Common.DataModels;
using Framework.Json.SystemText;
using RangeOperations.Common;
using RangeOperations.Common.Models;
using RangeOperations.Common.Models.Contracts;
using RangeOperations.Common.Models.Contracts.Signing;
using RangeOperations.Common.Models.Errors;
using RangeOperations.Common.ServiceInteraction;

namespace RangeOperations.Server;

public class LaneSession
{
    public Guid SessionId { get; set; }
    public int Lane { get; set; }
    /// <summary>Null for a guest session.</summary>
    public UserDataModel? User { get; set; }
    public bool SuppressPredefinedExercise { get; set; }
    public DateTime StartDate { get; set; }
    /// <summary>The suspended exercise resumed on the lane, if any.</summary>
    public Guid? ResumedExerciseResultId { get; set; }
}

public class StoredExercise
{
    public Guid ExerciseResultId { get; set; }
    public Guid ExerciseAssignmentId { get; set; }
    public string? ExerciseResultDataRaw { get; set; }
    /// <summary>The active connection definition JSON, or "Suspended".</summary>
    public string? ActiveConnectionDefinition { get; set; }
}

/// <summary>
/// A request the service refuses: HTTP status and the ApiError it answers with.
/// </summary>
public class RangeOperationsRefusal(int statusCode, string code, string message) : Exception(message)
{
    public int StatusCode { get; } = statusCode;
    public ApiError Error { get; } = new() { Code = code, Message = message };
}

public class RangeOperationsStore
{
    private const string SuspendedActiveConnection = "Suspended";

    private readonly object _lock = new();
    private readonly Dictionary<int, LaneSession> _sessions = new();
    private readonly Dictionary<Guid, StoredExercise> _exercises = new();
    private readonly Dictionary<int, ActiveExerciseCollection> _collections = new();
    private readonly Dictionary<int, ExerciseResponse> _laneResults = new();
    private RSA? _signingKey;

    /// <summary>Change events to be sent on the broker.</summary>
    public event EventHandler<ChangedEventContract>? Changed;

    /// <summary>A session started (true) or ended (false) on its lane.</summary>
    public event EventHandler<(LaneSession Session, bool Started)>? SessionChanged;

    /// <summary>
    /// Loads "exercises" (StoredExercise list), "activeExerciseCollections" (lane number, 0 for
    /// every lane, to ActiveExerciseCollection) and "laneResults" (lane number to ExerciseResponse)
    /// from a data file.
    /// </summary>
    public void Load(JsonNode data)
    {
        foreach (var exercise in data["exercises"]?.Deserialize<List<StoredExercise>>(SystemTextOptions.Options) ?? new())
            SetExercise(exercise);
        if (data["activeExerciseCollections"] is JsonObject collections)
        {
            foreach (var (lane, collection) in collections)
                SetActiveExerciseCollection(int.Parse(lane), collection!.Deserialize<ActiveExerciseCollection>(SystemTextOptions.Options)!);
        }
        if (data["laneResults"] is JsonObject laneResults)
        {
            foreach (var (lane, result) in laneResults)
                SetLaneResult(int.Parse(lane), result!.Deserialize<ExerciseResponse>(SystemTextOptions.Options)!);
        }
    }

    public LaneSession StartSession(int lane, UserDataModel? user, bool guest, bool suppressPredefinedExercise)
    {
        if (lane <= 0)
            throw new RangeOperationsRefusal(400, RangeOperationsErrors.StartFirerSession.UnknownLane, $"Lane {lane} does not exist");
        if (!guest && user == null)
            throw new RangeOperationsRefusal(400, RangeOperationsErrors.StartFirerSession.UnknownUser, "No user given for a user session");
        lock (_lock)
        {
            if (_sessions.TryGetValue(lane, out var running))
                throw new RangeOperationsRefusal(409, RangeOperationsErrors.StartFirerSession.MultipleRequests,
                    $"Lane {lane} already has session {running.SessionId}");
            var session = new LaneSession
            {
                SessionId = Guid.NewGuid(),
                Lane = lane,
                User = user,
                SuppressPredefinedExercise = suppressPredefinedExercise,
                StartDate = DateTime.UtcNow,
            };
            _sessions[lane] = session;
            SessionChanged?.Invoke(this, (session, true));
            return session;
        }
    }

    public void StopSession(Guid sessionId)
    {
        lock (_lock)
        {
            var session = _sessions.Values.FirstOrDefault(s => s.SessionId == sessionId)
                ?? throw new RangeOperationsRefusal(404, ApiErrorCodes.ValidationError, $"Session {sessionId} is not running");
            _sessions.Remove(session.Lane);
            SessionChanged?.Invoke(this, (session, false));
        }
    }

    public LaneSession? GetSession(int lane)
    {
        lock (_lock)
            return _sessions.GetValueOrDefault(lane);
    }

    public void RunSuspendedExercise(int lane, Guid exerciseResultId)
    {
        lock (_lock)
        {
            if (!_sessions.TryGetValue(lane, out var session))
                throw new RangeOperationsRefusal(409, ApiErrorCodes.ValidationError, $"Lane {lane} has no session");
            if (!_exercises.TryGetValue(exerciseResultId, out var exercise))
                throw new RangeOperationsRefusal(404, ApiErrorCodes.ValidationError, $"Exercise {exerciseResultId} is not known");
            if (exercise.ActiveConnectionDefinition != SuspendedActiveConnection)
                throw new RangeOperationsRefusal(409, ApiErrorCodes.ValidationError, $"Exercise {exerciseResultId} is not suspended");
            session.ResumedExerciseResultId = exerciseResultId;
        }
    }

    public void SetExercise(StoredExercise exercise)
    {
        lock (_lock)
            _exercises[exercise.ExerciseResultId] = exercise;
    }

    public ExerciseDataWithActiveConnection? GetExerciseForAssignment(Guid assignmentId)
    {
        lock (_lock)
        {
            var exercise = _exercises.Values.FirstOrDefault(e => e.ExerciseAssignmentId == assignmentId);
            return exercise == null ? null : new ExerciseDataWithActiveConnection
            {
                ExerciseResultDataRaw = exercise.ExerciseResultDataRaw,
                ActiveConnectionDefinition = exercise.ActiveConnectionDefinition,
            };
        }
    }

    /// <summary>
    /// Lane 0 sets the collection of every lane without one of its own. The change goes out as a
    /// ChangedEvent of the collection's kind, with the lane as payload.
    /// </summary>
    public void SetActiveExerciseCollection(int lane, ActiveExerciseCollection collection)
    {
        lock (_lock)
            _collections[lane] = collection;
        var eventType = collection.Type switch
        {
            ExerciseCollectionType.ResourceServerActiveSet => ChangedEventTypes.ResourceServerActiveExcerciseSet,
            ExerciseCollectionType.ResourceServerFavoriteSet => ChangedEventTypes.ResourceServerFavoriteExerciseSet,
            _ => ChangedEventTypes.ActiveExercisesFromAssignmentList,
        };
        Changed?.Invoke(this, new ChangedEventContract { EventType = eventType, Payload = lane.ToString() });
    }

    public ActiveExerciseCollection GetActiveExerciseCollection(int lane)
    {
        lock (_lock)
        {
            return _collections.GetValueOrDefault(lane) ?? _collections.GetValueOrDefault(0)
                ?? new ActiveExerciseCollection { Type = ExerciseCollectionType.Empty };
        }
    }

    /// <summary>
    /// The exercise result of a lane, its Data the result JSON.
    /// </summary>
    public void SetLaneResult(int lane, ExerciseResponse result)
    {
        lock (_lock)
            _laneResults[lane] = result;
    }

    public ExerciseResponse? GetLaneResult(int lane)
    {
        lock (_lock)
            return _laneResults.GetValueOrDefault(lane);
    }

    public void SetSigningKey(string privateKeyPem)
    {
        var key = RSA.Create();
        try
        {
            key.ImportFromPem(privateKeyPem);
        }
        catch (ArgumentException e)
        {
            key.Dispose();
            throw new RangeOperationsRefusal(400, ApiErrorCodes.ValidationError, "No RSA private key in PEM form: " + e.Message);
        }
        lock (_lock)
        {
            _signingKey?.Dispose();
            _signingKey = key;
        }
    }

    /// <summary>
    /// An RS256 JWT over the exercise id, its result data and the signing time.
    /// </summary>
    public SignedExerciseResponse Sign(Guid exerciseResultId)
    {
        lock (_lock)
        {
            if (_signingKey == null)
                throw new RangeOperationsRefusal(409, ApiErrorCodes.ValidationError, "No signing key has been set up");
            if (!_exercises.TryGetValue(exerciseResultId, out var exercise))
                throw new RangeOperationsRefusal(404, ApiErrorCodes.ValidationError, $"Exercise {exerciseResultId} is not known");
            var signedAt = DateTimeOffset.UtcNow;
            var header = Base64Url(new JsonObject { ["alg"] = "RS256", ["typ"] = "JWT" }.ToJsonString());
            var payload = Base64Url(new JsonObject
            {
                ["sub"] = exerciseResultId.ToString(),
                ["iat"] = signedAt.ToUnixTimeSeconds(),
                ["exerciseResultData"] = exercise.ExerciseResultDataRaw,
            }.ToJsonString());
            var signature = _signingKey.SignData(Encoding.ASCII.GetBytes(header + "." + payload), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return new SignedExerciseResponse { SignedAt = signedAt, Jwt = header + "." + payload + "." + Base64Url(signature) };
        }
    }

    private static string Base64Url(string text) => Base64Url(Encoding.UTF8.GetBytes(text));

    private static string Base64Url(byte[] bytes) => Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}
