/*
 * Turns shot analysis results into info layer metadata the client can draw. Each method wraps one
 * result in a new one-element list holding a contributor with a type string, a name and a property
 * dictionary. Coordinates are written as strings through ToInvariantString, and the colour is
 * passed through unchanged.
 */
using Artemis.Common;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.ShotAnalytics.Models;
using System;
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.InfoLayerContributor
{
    /// <summary>
    /// Implementation of the creation functions to create "MetaData" for "InfoLayerContributor".
    /// </summary>
    public static class InfoLayerMetaDataCreation
    {

        /// <summary>
        /// Builds a "TargetCircle" named "Cloud" from the cloud result's centre and radius in
        /// meters.
        /// </summary>
        public static List<InfoLayerContributorMetaData> CreateCloudContributorMetaData(CloudResult cloudResult, String color)
        {
            return new List<InfoLayerContributorMetaData>()
                {
                    new InfoLayerContributorMetaData()
                    {
                        Type = "TargetCircle",
                        Name = "Cloud",
                        Properties = new Dictionary<string, string>() {
                            { "Color", color },
                            { "CenterXInM", cloudResult.CenterXInM.ToInvariantString() },
                            { "CenterYInM", cloudResult.CenterYInM.ToInvariantString() },
                            { "RadiusInM", cloudResult.RadiusInM.ToInvariantString() },
                        }
                    }
                };
        }

        /// <summary>
        /// Builds a "TargetRectangle" named "BoundingBox" from opposite corners; the first corner
        /// is min X with max Y.
        /// </summary>
        public static List<InfoLayerContributorMetaData> CreateBoundingBoxContributorMetaData(BoundingBoxResult bbResult, String color)
        {
            return new List<InfoLayerContributorMetaData>()
                {
                    new InfoLayerContributorMetaData()
                    {
                        // With min X -0.01, max X 0.02, min Y -0.03 and max Y 0.01, the corners
                        // come out as X1=-0.01, Y1=0.01, X2=0.02 and Y2=-0.03.
                        Type = "TargetRectangle",
                        Name = "BoundingBox",
                        Properties = new Dictionary<string, string>() {
                            { "Color", color },
                            { "X1InM", bbResult.MinXInM.ToInvariantString() },
                            { "Y1InM", bbResult.MaxYInM.ToInvariantString() },
                            { "X2InM", bbResult.MaxXInM.ToInvariantString() },
                            { "Y2InM", bbResult.MinYInM.ToInvariantString() },
                        }
                    }
                };
        }

        /// <summary>
        /// Builds a "TargetSymbol" named "Mpi" at the result's point, with a fixed square shape.
        /// </summary>
        public static List<InfoLayerContributorMetaData> CreateMpiContributorMetaData(MpiResult mpiResult, String color)
        {
            return new List<InfoLayerContributorMetaData>()
                {
                    new InfoLayerContributorMetaData()
                    {
                        Type = "TargetSymbol",
                        Name = "Mpi",
                        Properties = new Dictionary<string, string>() {
                            { "Color", color },
                            { "CenterXInM", mpiResult.XInM.ToInvariantString() },
                            { "CenterYInM", mpiResult.YInM.ToInvariantString() },
                            { "Shape", "Square" },
                        }
                    }
                };
        }
    }
}
