/*
 * Request tying an exercise and a lane to optional user session information and an optional
 * connection address; both nullable members may be left null.
 */
using Artemis.ComponentLibrary.Common.Models;
using System;

namespace RangeOperations.Common.Models.Contracts
{
    public class CreateActiveConnectionRequest
    {
        public Guid ExerciseId { get; set; }
        public int Lane { get; set; }
        public UserSessionInformation? UserSessionInformation { get; set; }
        public string? ActiveConnectionAddress { get; set; }
    }
}
