/*
 * Scoring contract with two entry points, a whole shot or a raw coordinate pair plus a caliber in
 * metres, and formatting of decimal scores.
 */
using System;
using Artemis.Common.DataModels;
using Hephaistos.Common.Interfaces;

namespace Artemis.ComponentLibrary.Common.Interfaces
{
    public interface IScoreMethod : IHephaistosComponent
    {
        Score ScoreShot(ArtemisShot shot);      //scoret einen Treffer im EventDTOFormat
        decimal ScoreShot(ValueTuple<double,double> coordinate, double caliberInM);

        string FormatScoreValue(decimal score);
    }
}
