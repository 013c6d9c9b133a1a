/*
 * Immutable shot record for IShot2DCartesian: the constructor sets id, timestamp, demo flag,
 * position and caliber once, and get-only properties expose them afterwards.
 */
using Artemis.Common.Interfaces.Shot;

namespace Artemis.Common.DataModels
{
    public class Shot2DCartesian : IShot2DCartesian
    {
        public Guid Id { get; }
        public DateTimeOffset TimeStamp { get; }
        public bool Demo { get; }

        public double XCoordinateInM { get; }
        public double YCoordinateInM { get; }
        public double CaliberInM { get; }

        /// <summary>
        /// Coordinates and caliber are stored in metres exactly as given, with no conversion or
        /// range check.
        /// </summary>
        public Shot2DCartesian(Guid id, DateTimeOffset timeStamp, bool demo, double xCoordinateInM, double yCoordinateInM, double caliberInM)
        {
            this.Id = id;
            this.TimeStamp = timeStamp;
            this.Demo = demo;
            this.XCoordinateInM = xCoordinateInM;
            this.YCoordinateInM = yCoordinateInM;
            this.TimeStamp = timeStamp;
            this.CaliberInM = caliberInM;
        }
    }
}
